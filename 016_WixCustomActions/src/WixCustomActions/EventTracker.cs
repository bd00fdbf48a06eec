/*
 * Sends one telemetry event to the metrics tracking URL, tagged with the user id looked up from
 * the saved session when there is one. TrackEvent wraps the async send in a blocking wait so
 * installer actions can call it synchronously.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using BrideDor;
using EvleLio;
using WixToolset.Dtf.WindowsInstaller;

namespace WixCustomActions
{
    public class EventTracker
    {
        private readonly Session _session;
        private readonly PritenoSettings _settings;

        public TimeSpan HttpTimeout { get; set; } = TimeSpan.FromSeconds(5);

        public EventTracker(PritenoSettings settings, Session session)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            _session = session;
        }

        /// <summary>
        /// Blocks up to the given time, 10 seconds by default; on timeout it throws while the send
        /// keeps running in the background. A failed send surfaces as an AggregateException from
        /// Wait.
        /// </summary>
        public void TrackEvent(string eventName, TimeSpan? timeout = null)
        {
            var task = TrackEventAsync(eventName);

            if (!task.Wait(timeout ?? TimeSpan.FromSeconds(10)))
                throw new TimeoutException();
        }

        public async Task TrackEventAsync(string eventName)
        {
            long? userId = null;

            // A failed lookup is only logged, so the event is still sent, just without a UserId.
            try
            {
                userId = await GetUserIdAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _session?.Log($"Failed to get user id: {e}");
            }

            var ev = new {
                name = "Microsoft.ApplicationInsights.Event",
                time = DateTime.UtcNow.ToString("o"),
                iKey = _settings.MetricsAIKey,
                data = new {
                    baseType = "EventData",
                    baseData = new {
                        ver = 2,
                        name = "OutsideProductAction",
                        properties = new {
                            AppType = "@priteno/WindowsApp",
                            AppVersion = CommonUtils.GetCurrentAssemblyVersion(),
                            UserId = userId?.ToString(),
                            ActionName = eventName,
                            EventType = "OutsideProductAction",
                        }
                    }
                }
            };

            // A null UserId is dropped from the JSON by NullValueHandling.Ignore; the body is an
            // array holding this single event.
            var content = new StringContent(JsonConvert.SerializeObject(new[] {ev}, new JsonSerializerSettings {NullValueHandling = NullValueHandling.Ignore}), Encoding.UTF8, "application/json");

            using (var client = new HttpClient {Timeout = HttpTimeout})
            {
                // HttpTimeout bounds the post; the response status is not inspected, so a rejected
                // event does not throw.
                await client.PostAsync(_settings.MetricsTrackUrl, content).ConfigureAwait(false);
            }
        }
        
        private async Task<long?> GetUserIdAsync()
        {
            // A lookup happens only when both the session id and name are saved; otherwise the
            // event carries no user id.
            if (_settings.SessionId != null
                && !string.IsNullOrEmpty(_settings.SessionName))
            {
                var apiFactory = new PritenoApiFactory(_settings.ApiBasePath)
                {
                    Timeout = HttpTimeout
                };

                var sessionInfo = apiFactory.CreateSessionInfo(_settings.SessionId, _settings.SessionName);

                var authApi = apiFactory.AuthApi();

                var userDetails =
                    await authApi.GetUserDetailsAsync(sessionInfo).ConfigureAwait(false);

                return userDetails?.Id;
            }

            return null;
        }
    }
}
