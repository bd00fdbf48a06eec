/*
 * Sends unhandled exceptions from four sources to one logging method: the AppDomain, the WinForms
 * UI thread, the WPF dispatcher and unobserved tasks. It can also turn off the Windows crash
 * dialog for the process. SetupGlobalExceptionHandlers subscribes to Dispatcher.CurrentDispatcher,
 * which is the dispatcher of the calling thread. Every handler swallows its own exceptions, so a
 * logging failure cannot start a second unhandled error.
 */
using log4net.Core;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Threading;
using Windows.Win32;
using Windows.Win32.System.Diagnostics.Debug;

namespace EvleLio
{
    public class GlobalErrorHandler
    {
        public static void DisableErrorDialog()
        {
            try
            {
                // SetErrorMode returns the previous mode. The second call ORs that previous mode
                // with the flag, which restores the flags the first call replaced.
                var orgErrorMode = PInvoke.SetErrorMode(THREAD_ERROR_MODE.SEM_NOGPFAULTERRORBOX);

                PInvoke.SetErrorMode((THREAD_ERROR_MODE) (orgErrorMode | (uint)THREAD_ERROR_MODE.SEM_NOGPFAULTERRORBOX));
            }
            catch {}
        }

        public static void SetupGlobalExceptionHandlers()
        {
            AppDomain.CurrentDomain.UnhandledException += (o, e) =>
            {
                try
                {
                    // Terminating exceptions are logged as Fatal. ExceptionObject can be a
                    // non-Exception object, and then null is passed.
                    HandleGlobalException((e.ExceptionObject as Exception), o.ToString(), e.IsTerminating ? Level.Fatal : null);
                }
                catch { }
            };
            Application.ThreadException += (o, e) =>
            {
                try
                {
                    HandleGlobalException(e.Exception, o.ToString());
                }
                catch { }
            };
            Dispatcher.CurrentDispatcher.UnhandledException += (o, e) =>
            {
                // Marking the exception handled keeps the dispatcher from rethrowing it, so the
                // application keeps running after logging.
                e.Handled = true;
                try
                {
                    HandleGlobalException(e.Exception, o.ToString());
                }
                catch { }
            };
            TaskScheduler.UnobservedTaskException += (o, e) =>
            {
                try
                {
                    HandleGlobalException(e.Exception, o.ToString());
                }
                catch { }
            };
        }

        private static void HandleGlobalException(Exception exception, string senderString, Level level = null)
        {
            try
            {
                // A null level, or any level below Fatal, goes to LogError.
                if (level != null && level >= Level.Fatal)
                {
                    CalnoVex.GlobalExceptionHandler.LogFatalError(exception, senderString, null);
                }
                else
                {
                    CalnoVex.GlobalExceptionHandler.LogError(exception, senderString, level);
                }
            }
            catch { }
        }
    }
}
