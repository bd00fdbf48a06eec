/*
 * A telemetry processor that clears each item's cloud role instance before handing the item, even
 * a null one, to the next processor; AppInsights installs it on both its clients.
 */
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.Extensibility;

namespace CalnoVex
{
    class PwaTelemetryProcessor : ITelemetryProcessor
    {
        private readonly ITelemetryProcessor _next;

        public PwaTelemetryProcessor(ITelemetryProcessor next)
        {
            _next = next;
        }

        public void Process(ITelemetry item)
        {
            if (item != null)
                item.Context.Cloud.RoleInstance = null; // Remove sensitive data
            _next.Process(item);
        }
    }
}
