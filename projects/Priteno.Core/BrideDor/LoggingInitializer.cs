using System.IO;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using MelmeFen;

namespace BrideDor
{
    /// <summary>
    /// Sets up log4net once: a rolling log file per product in the data folder's Logs folder, warnings and above.
    /// </summary>
    public static class LoggingInitializer
    {
        private static readonly object _lock = new object();
        private static bool _initialized;

        public static void EnsureInitialized()
        {
            lock (_lock)
            {
                if (_initialized)
                {
                    return;
                }

                var layout = new PatternLayout("%date [%thread] %-5level %logger - %message%newline");
                layout.ActivateOptions();
                var appender = new RollingFileAppender
                {
                    File = Path.Combine(PritenoConfig.AppDataFolderPath, "Logs", PritenoConfig.Product + ".log"),
                    AppendToFile = true,
                    RollingStyle = RollingFileAppender.RollingMode.Size,
                    MaxSizeRollBackups = 3,
                    MaximumFileSize = "5MB",
                    LockingModel = new FileAppender.MinimalLock(),
                    Layout = layout,
                };
                appender.ActivateOptions();

                var hierarchy = (Hierarchy)LogManager.GetRepository(typeof(LoggingInitializer).Assembly);
                hierarchy.Root.AddAppender(appender);
                hierarchy.Root.Level = Level.Warn;
                hierarchy.Configured = true;
                _initialized = true;
            }
        }
    }
}
