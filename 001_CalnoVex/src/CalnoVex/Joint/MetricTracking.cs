/*
 * Sends a named numeric value to Application Insights as a metric, using the telemetry client
 * inherited from the base class.
 */
using Microsoft.ApplicationInsights;

namespace CalnoVex
{
    public class MetricTracking : AppInsightTracking
    {
        public void Track(string name, double value)
        {
            _telemetryClient.Value.TrackMetric(name, value);
        }
    }
}
