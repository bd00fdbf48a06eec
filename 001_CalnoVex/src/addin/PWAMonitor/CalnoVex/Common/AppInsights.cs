/*
 * Wraps two Application Insights clients: a default one for caller-named events and exceptions,
 * and a metrics one for product-usage events and metric values. Both are created lazily with a
 * fresh random session id, and Initialize must run first to set their keys, attach the
 * initializers, add PwaTelemetryProcessor and a disk-backed ServerTelemetryChannel; items tracked
 * before that go through a client lacking these settings. The event and metric methods carry
 * LogAndIgnoreException, so a failure there is logged and swallowed instead of reaching the
 * caller. Flush pushes out queued items of whichever clients exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.WindowsServer.TelemetryChannel;
using TelroRia.SDK.Client;

namespace CalnoVex
{
    /*
     * AppInsights stands for "application insights" data that gets sent just to help us understand how the product is being used by customers.
     */
    public abstract class AppInsights
    {
        /// <summary>
        /// Both fields use the same factory, so the two clients are separate instances with
        /// separate configurations and session ids.
        /// </summary>
        private static readonly Lazy<TelemetryClient> _defaultClient = new Lazy<TelemetryClient>(CreateTelemetryClient);
        /// <summary> Used for reporting application insights metrics  </summary>
        private static readonly Lazy<TelemetryClient> _metricsClient = new Lazy<TelemetryClient>(CreateTelemetryClient);

        /// <summary>
        /// All three arguments are checked before either client is touched, so a bad argument
        /// throws without leaving one client configured and the other not; the same initializer
        /// instances are added to both configurations.
        /// </summary>
        public static void Initialize(string telemetryKey, string metricsKey, string appDataFolder, params ITelemetryInitializer[] telemetryInitializers)
        {
            if (string.IsNullOrEmpty(telemetryKey))
            {
                throw new ArgumentException($"'{nameof(telemetryKey)}' cannot be null or empty.", nameof(telemetryKey));
            }

            if (string.IsNullOrEmpty(metricsKey))
            {
                throw new ArgumentException($"'{nameof(metricsKey)}' cannot be null or empty.", nameof(metricsKey));
            }

            if (appDataFolder == null)
            {
                throw new ArgumentNullException(nameof(appDataFolder));
            }

            // Reading Value here creates each client if nothing has used it yet.
            InitializeTelemetryClient(_defaultClient.Value, telemetryKey, appDataFolder, telemetryInitializers);
            InitializeTelemetryClient(_metricsClient.Value, metricsKey, appDataFolder, telemetryInitializers);
        }

        /// <summary>
        /// Flushes the default client before the metrics client; a failure in one is logged by the
        /// private overload and does not stop the other.
        /// </summary>
        public static void Flush(bool shuttingDown = false)
        {
            Flush(_defaultClient, shuttingDown);
            Flush(_metricsClient, shuttingDown);
        }

        private static TelemetryClient CreateTelemetryClient()
        {
            // Each client gets its own new configuration and a new GUID as session id, so every
            // process run reports as a new session.
            return new TelemetryClient(TelemetryConfiguration.CreateDefault())
            {
                Context = {Session = {Id = Guid.NewGuid().ToString()}}
            };
        }

        /// <summary>
        /// Changes the configuration the client already holds; a second call for the same client
        /// would add the initializers again.
        /// </summary>
        private static void InitializeTelemetryClient(TelemetryClient client, string instrumentationKey, string appDataFolder, params ITelemetryInitializer[] telemetryInitializers)
        {
            var telemetryConfiguration = client.TelemetryConfiguration;
            telemetryConfiguration.InstrumentationKey = instrumentationKey;

            if (telemetryInitializers != null)
            {
                foreach (ITelemetryInitializer initializer in telemetryInitializers)
                {
                    telemetryConfiguration.TelemetryInitializers.Add(initializer);
                }
            }

            // Puts PwaTelemetryProcessor into the default sink's processor chain so items pass
            // through it before the channel sends them.
            telemetryConfiguration.DefaultTelemetrySink.TelemetryProcessorChainBuilder
                .Use(next => new PwaTelemetryProcessor(next)).Build();

            /*
             * This can be ServerTelemetryChannel or InMemoryChannel
             * ServerTelemetryChannel - uses storage on disk to persist data and makes data delivery more reliable
             * InMemoryChannel - no disk storage, maximum data loss if the application is terminated while offline
             */
            var chanel = new ServerTelemetryChannel();
            // If the folder cannot be created or assigned, the exception is swallowed and the
            // channel is initialized without the custom StorageFolder, so telemetry still starts.
            try
            {
                var telemetryStorageDirectory = Path.Combine(appDataFolder, "ApplicationInsights");
                Directory.CreateDirectory(telemetryStorageDirectory);
                chanel.StorageFolder = telemetryStorageDirectory;
            }
            catch { }
            chanel.Initialize(telemetryConfiguration);
            telemetryConfiguration.TelemetryChannel = chanel;
        }

        /// <summary>
        /// Does nothing for a client that was never created, so flushing never forces one into
        /// existence.
        /// </summary>
        private static void Flush(Lazy<TelemetryClient> telemetryClient, bool shuttingDown)
        {
            try
            {
                if (telemetryClient.IsValueCreated)
                {
                    // On shutdown, sender and buffer capacities are set to zero before the final
                    // Flush; channels of any other type skip this step.
                    if (shuttingDown)
                    {
                        var serverChanel = telemetryClient.Value.TelemetryConfiguration.TelemetryChannel as ServerTelemetryChannel;
                        if (serverChanel != null)
                        {
                            serverChanel.MaxTransmissionSenderCapacity = 0;
                            serverChanel.MaxTransmissionBufferCapacity = 0;
                        }
                    }
                    telemetryClient.Value.Flush();
                }
            }
            catch (Exception e)
            {
                GlobalExceptionHandler.LogError(e);
            }
        }

        /// <summary>
        /// Sends on the default client under the caller's event name, with the properties as given
        /// and none of the type, name or location fields the overload below adds.
        /// </summary>
        [LogAndIgnoreException]
        public static void TrackEvent(string eventName, IDictionary<string, string>? properties = null) => _defaultClient.Value.TrackEvent(eventName, properties);

        /// <summary>
        /// Builds properties in order: type and name, then location and featureName when given,
        /// then eventData, which can overwrite any earlier key, and the anonymous marker last so it
        /// always wins. Example: TrackEvent(ProductMetricsType.Click, "Save",
        /// ProductMetricsLocation.Ribbon) sends event "Click" with type=Click, name=Save,
        /// location=Ribbon.
        /// </summary>
        [LogAndIgnoreException]
        public static void TrackEvent(ProductMetricsType eventType, string eventName, ProductMetricsLocation? location, FeatureName? featureName = null, Dictionary<string, string>? eventData = null, bool anonymous = false)
        {
            var type = eventType.ToString();
            var properties = new Dictionary<string, string> {
                {"type", type},
                {"name", eventName}
            };
            if (location != null)
            {
                properties["location"] = location.Value.ToString();
            }
            if (featureName != null)
            {
                properties["featureName"] = featureName.Value.ToString();
            }
            if (eventData != null)
            {
                foreach (var entry in eventData)
                    properties[entry.Key] = entry.Value;
            }
            if (anonymous)
            {
                // PwaTelemetryInitializerBase looks for this exact value and then leaves the real
                // user id off the item.
                properties["appUserId"] = "anonymous";
            }
            // The event name sent is the type, not eventName; eventName travels only in the "name"
            // property.
            _metricsClient.Value.TrackEvent(type, properties);
        }

        /// <summary>
        /// Example: TrackRunReport(ProductMetricsLocation.TopToolBar, "Style", 1200) sends a
        /// ReportAction event with name "Run Report", location TopToolBar, report=Style and
        /// wordCount=1200.
        /// </summary>
        public static void TrackRunReport(ProductMetricsLocation location, string report, int wordCount)
        {
            TrackEvent(ProductMetricsType.ReportAction, "Run Report", location, eventData: new Dictionary<string, string>
            {
                ["report"] = report,
                ["wordCount"] = wordCount.ToString()
            });
        }

        /// <summary>
        /// Critical or higher is sent synchronously on the caller's thread and a completed task is
        /// returned; anything else, including a null severity, whose comparison is false, is sent
        /// from a thread-pool task whose exceptions are swallowed.
        /// </summary>
        public static Task TrackException(Exception exception, SeverityLevel? severityLevel = null)
        {
            if (severityLevel >= SeverityLevel.Critical)
            {
                TrackCriticalException(exception);
                return Task.FromResult(true);
            }
            return Task.Run(() =>
            {
                try
                {
                    var telemetry = CreateTelemetry(exception, severityLevel);
                    _defaultClient.Value.TrackException(telemetry);
                }
                catch { }
            });
        }

        /// <summary>
        /// Caller properties are copied last, so a key named HResult or ErrorCode replaces the
        /// value CreateTelemetry set.
        /// </summary>
        public static void TrackCriticalException(Exception exception, IDictionary<string, string>? properties = null)
        {
            var telemetry = CreateTelemetry(exception, SeverityLevel.Critical);
            if (properties != null)
            {
                foreach (var pair in properties)
                {
                    telemetry.Properties[pair.Key] = pair.Value;
                }
            }

            _defaultClient.Value.TrackException(telemetry);
        }

        private static ExceptionTelemetry CreateTelemetry(Exception exception, SeverityLevel? severityLevel)
        {
            var telemetry = new ExceptionTelemetry(exception)
            {
                SeverityLevel = severityLevel
            };

            // A zero HResult is left out; X8 prints the int as unsigned hex, so HResult
            // -2147024891 becomes "0x80070005".
            if (exception.HResult != 0)
            {
                telemetry.Properties["HResult"] = $"0x{exception.HResult:X8}";
            }
            // Only ApiException instances with a non-zero ErrorCode get this property.
            if (exception is ApiException apiException && apiException.ErrorCode != 0)
            {
                telemetry.Properties["ErrorCode"] = apiException.ErrorCode.ToString();
            }
            return telemetry;
        }

        /// <summary>
        /// Goes to the metrics client, like the detailed TrackEvent overload.
        /// </summary>
        [LogAndIgnoreException]
        public static void TrackMetric(string name, double value) => _metricsClient.Value.TrackMetric(name, value);
    }
}
