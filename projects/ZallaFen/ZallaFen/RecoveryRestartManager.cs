using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace ZallaFen
{
    /// <summary>What the app does to recover from a failure it can't handle in place.</summary>
    public enum RecoveryAction
    {
        /// <summary>Start a new instance of the app and shut this one down.</summary>
        Restart,

        /// <summary>Shut the app down.</summary>
        Exit
    }

    /// <summary>
    /// Restarts or shuts down the app when its automation thread hangs or fails to initialize.
    /// </summary>
    public class RecoveryRestartManager
    {
        /// <summary>Raised before the app restarts, so that it can clean up (tray icon, telemetry).</summary>
        public event EventHandler Restarting;

        public void Recover(RecoveryAction action)
        {
            if (action == RecoveryAction.Restart)
            {
                Restarting?.Invoke(this, EventArgs.Empty);

                var args = Environment.GetCommandLineArgs().Skip(1).Select(a => "\"" + a + "\"");
                Process.Start(Process.GetCurrentProcess().MainModule.FileName, string.Join(" ", args));
            }

            Application.Current.Shutdown();
        }
    }
}
