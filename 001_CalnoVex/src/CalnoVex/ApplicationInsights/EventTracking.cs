/*
 * Sends a named custom event, with optional string properties, to the shared telemetry client on a
 * thread-pool task.
 */
using System.Threading.Tasks;

namespace CalnoVex
{
    using System.Collections.Generic;

    public class EventTracking : AppInsightTracking
    {
        public Task Track(string eventName, IDictionary<string, string> properties = null)
        {
            return Task.Run(() =>
            {
                _telemetryClient.Value.TrackEvent(eventName, properties);
            });
        }
    }
}
