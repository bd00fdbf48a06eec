/*
 * Builds SDK API clients for a given base path: each call creates a fresh ApiClient and
 * Configuration with the factory's timeout and a revalidating cache policy, and the auth API also
 * gets HMAC body signing.
 */
using System;
using System.Net.Cache;
using BrideDor.PritenoService;
using TelroRia.SDK.Api;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace WixCustomActions
{
    public partial class PritenoApiFactory
    {
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(5);

        public PritenoApiFactory(string apiBasePath)
        {
            // Null or empty paths fail here rather than on the first request.
            if (string.IsNullOrEmpty(apiBasePath))
            {
                throw new ArgumentException($"'{nameof(apiBasePath)}' cannot be null or empty.", nameof(apiBasePath));
            }

            ApiBasePath = apiBasePath;
        }

        public string ApiBasePath { get; }

        public AuthApi AuthApi()
        {
            var api = new AuthApi(Config());

            api.Configuration.ApiClient.RestClient.Authenticator = new HmacAuthenticator();

            return api;
        }

        public SessionInfo CreateSessionInfo(long? sessionId, string sessionName)
        {
            return new SessionInfo("Office", sessionId, sessionName);
        }

        private Configuration Config()
        {
            var apiClient = new ApiClient(ApiBasePath)
            {
                RestClient =
                {
                    CachePolicy = new RequestCachePolicy(RequestCacheLevel.Revalidate)
                }
            };

            // The SDK timeout is in milliseconds, so the default 5 seconds becomes 5000; the
            // client and configuration then point at each other.
            var config = new Configuration(apiClient) { Timeout = (int)Timeout.TotalMilliseconds };

            apiClient.Configuration = config;

            return config;
        }
    }
}
