/*
 * Central exception logging: errors are written to the log4net "Errors" logger, and those at Error
 * level or higher are also sent to AppInsights as exception telemetry. A static table of exception
 * type and HRESULT pairs limits those known exceptions to one report per process below Critical
 * level; the static constructor fills it before any call. LogFatalError skips that table and sends
 * a Critical exception straight to AppInsights with a stack trace. LogToLocal and LogToAppInsights
 * swallow their own failures.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Markup;
using JetBrains.Annotations;
using log4net;
using log4net.Core;
using Microsoft.ApplicationInsights.DataContracts;
using Windows.Win32;

namespace CalnoVex
{
    public static class GlobalExceptionHandler
    {
        /// <summary>
        /// Key is exception type plus HRESULT; value false means listed but not yet logged, true
        /// means logged once already. Pairs not in the table are logged every time.
        /// </summary>
        private static readonly ConcurrentDictionary<(Type exceptionType, uint hresult), bool> _LogOnceExceptions = new ConcurrentDictionary<(Type exceptionType, uint hresult), bool>();

        static GlobalExceptionHandler()
        {
            // Prevent logging known exceptions that crashes host applications
            AddLogOnceException<COMException>(0x80070005);
            AddLogOnceException<COMException>(0x88980406);
            AddLogOnceException<InvalidOperationException>(0x80131509);
            AddLogOnceException<XamlParseException>(0x80131501);
            AddLogOnceException<OutOfMemoryException>(0x8007000E);
        }

        public static async Task LogError(Exception exception, [CanBeNull] string? context = null, Level? level = null)
        {
            level ??= Level.Error;
            // Critical and above bypass the once-only table, so they are logged even for listed
            // pairs.
            if (level < Level.Critical)
            {
                // The type is matched exactly, so a subclass of a listed exception type does not
                // hit the table.
                var key = (exception.GetType(), ComHelper.GetHResult(exception));
                if (_LogOnceExceptions.TryGetValue(key, out var logged))
                {
                    // Example: the first COMException whose key carries 0x80070005 at Error level
                    // finds false, flips it to true and is logged; later identical ones return
                    // here.
                    if (logged)
                    {
                        // Exception exists AND already logged one
                        return;
                    }
                    else
                    {
                        // Exception exists AND not logged yet; mark and log now
                        _LogOnceExceptions[key] = true;
                    }
                }
            }

            // Reached by unlisted exceptions, first occurrences of listed ones, and every
            // Critical-or-higher call.
            LogToLocal(exception, context, level);

            // Warn, Info and Debug stay in the local log only.
            if (level >= Level.Error)
            {
                await LogToAppInsights(exception, GetSeverityLevel(level)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Calls to this method are omitted from builds without the DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        public static void LogDebug(Exception exception, [CanBeNull] string? context = null)
        {
            LogToLocal(exception, context, level: Level.Debug);
        }

        /// <summary>
        /// Does not consult the once-only table and sends synchronously through
        /// TrackCriticalException rather than via GetSeverityLevel.
        /// </summary>
        public static void LogFatalError(Exception exception, [CanBeNull] string context = null, [CanBeNull] string stackTrace = null)
        {
            LogToLocal(exception, context, Level.Fatal);
            // Falls back to the current thread's stack, which includes this method's frames, only
            // when neither the caller nor the exception provides one.
            if (string.IsNullOrEmpty(stackTrace) && string.IsNullOrEmpty(exception.StackTrace))
            {
                stackTrace = Environment.StackTrace;
            }
            Dictionary<string, string> properties = null;
            if (!string.IsNullOrEmpty(stackTrace))
            {
                properties = new Dictionary<string, string> { { "Stack Trace", stackTrace } };
            }

            // Get critical exceptions logged to AppInsights immediately.
            AppInsights.TrackCriticalException(exception, properties);
        }

        /// <summary>
        /// Every caller here passes a level; the &gt;= chain picks the highest log4net method the
        /// level reaches, so Critical, which lies between Error and Fatal, goes to ErrorFormat.
        /// </summary>
        private static void LogToLocal(Exception exception, [CanBeNull] string? context = null, Level level = null!)
        {
            try
            {
                var log = LogManager.GetLogger("Errors");

                string message = "Exception: " + exception +
                                 (string.IsNullOrEmpty(context) ? "" : "\nException context: " + context) +
                                 "\nException Data: " + GetExceptionData(exception);
                if (level >= Level.Fatal)
                {
                    log.FatalFormat(message);
                }
                else if (level >= Level.Error)
                {
                    log.ErrorFormat(message);
                }
                else if (level >= Level.Warn)
                {
                    log.WarnFormat(message);
                }
                else if (level >= Level.Info)
                {
                    log.InfoFormat(message);
                }
                else
                {
                    log.DebugFormat(message);
                }
            }
            catch { }
        }

        /// <summary>
        /// Awaiting inside the try catches both synchronous throws and faults of the returned task.
        /// </summary>
        private static async Task LogToAppInsights(Exception exception, SeverityLevel? severityLevel)
        {
            try
            {
                await AppInsights.TrackException(exception, severityLevel).ConfigureAwait(false);
            }
            catch { }
        }

        /// <summary>
        /// Returns null for null input, an empty string when Data has no entries, otherwise
        /// key=value pairs joined by ", " such as "id=7, mode=edit"; any failure while reading Data
        /// yields "Unknown error".
        /// </summary>
        [CanBeNull] private static string? GetExceptionData([CanBeNull] Exception exception)
        {
            if (exception == null)
                return null;
            try
            {
                if (exception.Data.Count > 0)
                {
                    var data = exception.Data.Keys.Cast<object>().Select(key => $"{key}={exception.Data[key]}").ToArray();
                    return string.Join(", ", data);
                }
                return string.Empty;
            }
            catch (Exception)
            {
                return "Unknown error";
            }
        }

        /// <summary>
        /// Thresholds: below Info is Verbose, below Warn Information, below Error Warning, below
        /// Severe Error, Severe or above Critical. Example: Level.Critical maps to
        /// SeverityLevel.Critical, which sends AppInsights.TrackException down its synchronous
        /// path.
        /// </summary>
        private static SeverityLevel? GetSeverityLevel(Level? logginEventLevel)
        {
            if (logginEventLevel == null)
                return null;
            if (logginEventLevel.Value < Level.Info.Value)
                return SeverityLevel.Verbose;
            if (logginEventLevel.Value < Level.Warn.Value)
                return SeverityLevel.Information;
            if (logginEventLevel.Value < Level.Error.Value)
                return SeverityLevel.Warning;
            if (logginEventLevel.Value < Level.Severe.Value)
                return SeverityLevel.Error;
            return SeverityLevel.Critical;
        }

        /// <summary>
        /// The default bool is false, so a new pair is registered as not yet logged.
        /// </summary>
        private static void AddLogOnceException<T>(uint errorCode)
        {
            _LogOnceExceptions[(typeof(T), errorCode)] = default;
        }
    }
}
