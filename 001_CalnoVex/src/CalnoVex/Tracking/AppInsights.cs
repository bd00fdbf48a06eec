namespace CalnoVex
{
    using Microsoft.ApplicationInsights;
    using Microsoft.ApplicationInsights.Channel;
    using Microsoft.ApplicationInsights.Extensibility;
    using Microsoft.ApplicationInsights.WindowsServer.TelemetryChannel;
    using System;
    using System.Management;
    using System.Reflection;
    using System.Threading.Tasks;
    using Microsoft.VisualBasic.Devices;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;


    public class AppInsightTracking
    {
        protected static Lazy<TelemetryClient> _telemetryClient = new Lazy<TelemetryClient>(CreateTelemetryClient);
        protected static Lazy<string> _osFullName = new Lazy<string>(GetOSFullName);

        // initializing the telemetry config can take up ~700ms, so we will do it in a new task as soon as possible, so that it (hopefully)
        //  will be fully initialized before we build our own telemetry client.
        private static readonly Lazy<TelemetryConfiguration> _telemetryConfig = new Lazy<TelemetryConfiguration>(() => TelemetryConfiguration.Active);

        public static void PreInitialize()
        {
            // pre-initialize Telemetry Configuration singleton
            Task.Run(() => _telemetryConfig.Value);
            // Get the mapped OS version from the WMI
            Task.Run(() => _osFullName.Value);
        }

        public static void Initialize(string osVersion, string officeVersion, string appVersion, bool disableTelemetry = false)
        {
            // the telemetry configuration should already be created by the time this is executed
            var config = _telemetryConfig.Value;
            config.InstrumentationKey = "00000000-0000-0000-0000-000000000000";
            config.TelemetryInitializers.Add(new PwaTelemetryInitializer(() => _osFullName.Value, osVersion, officeVersion, GetVstoRuntimeVersion(), appVersion));
            config.DisableTelemetry = disableTelemetry;
        }

        public static void Flush(bool shuttingDown = false)
        {
            try
            {
                if (_telemetryClient.Value != null)
                {
                    if (shuttingDown)
                    {
                        // if we are shutting down, we want to immediately force the send, so we set the maximum buffer capacity
                        //  to 0, so it gets flushed immediately
                        ServerTelemetryChannel telemetryChannel = (ServerTelemetryChannel)_telemetryConfig.Value.TelemetryChannel;
                        telemetryChannel.MaxTransmissionSenderCapacity = 0;
                        telemetryChannel.MaxTransmissionBufferCapacity = 0;
                    }
                    // Flush/force send any remaining data
                    _telemetryClient.Value.Flush();
                }
            }
            catch { }
        }

        private static TelemetryClient CreateTelemetryClient()
        {
            return new TelemetryClient(_telemetryConfig.Value);
        }

        private static string GetOSFullName()
        {
            var computerInfo = new ComputerInfo();
            return computerInfo.OSFullName;
        }

        private static string GetVstoRuntimeVersion()
        {
            try
            {
                AssemblyInformationalVersionAttribute runTimeInformation = typeof(CachedAttribute).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
                if (runTimeInformation != null) return runTimeInformation.InformationalVersion;
            }
            catch { }

            return null;
        }
    }
}
