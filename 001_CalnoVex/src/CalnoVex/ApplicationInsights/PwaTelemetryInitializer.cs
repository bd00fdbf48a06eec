/*
 * Stamps each telemetry item with the OS name, the OS and Office versions, an optional VSTO
 * runtime version and the app version. All values except the OS name are fixed at construction;
 * the OS name comes from the supplied delegate for each item.
 */
namespace CalnoVex
{
    using Microsoft.ApplicationInsights.Channel;
    using Microsoft.ApplicationInsights.Extensibility;
    using System;

    public class PwaTelemetryInitializer : ITelemetryInitializer
    {
        private readonly Func<string> _getOSFullName;
        private readonly string _osVersion;
        private readonly string _officeVersion;
        private readonly string _vstoVersion;
        private readonly string _appVersion;
        public PwaTelemetryInitializer(Func<string> getOSFullName, string osVersion, string officeVersion,
            string vstoVersion, string appVersion)
        {
            _getOSFullName = getOSFullName;
            _osVersion = osVersion;
            _officeVersion = officeVersion;
            _vstoVersion = vstoVersion;
            _appVersion = appVersion;
        }

        public void Initialize(ITelemetry telemetry)
        {
            // Calling the delegate here means the constructor never waits on the OS name lookup.
            telemetry.Context.Device.OperatingSystem = _getOSFullName.Invoke();
            telemetry.Context.GlobalProperties["OS Version"] = _osVersion;
            telemetry.Context.GlobalProperties["Office Product"] = _officeVersion;
            // A null or empty VSTO version leaves that property unset instead of adding an empty
            // entry.
            if (!string.IsNullOrEmpty(_vstoVersion))
            {
                telemetry.Context.GlobalProperties["VSTO Runtime Version"] = _vstoVersion;
            }

            // Set app version
            telemetry.Context.Component.Version = _appVersion;
        }
    }
}
