/*
 * Base class for handling Squirrel installer lifecycle events. HandleEvents passes three callbacks
 * to SquirrelAwareApp.HandleEvents, for first install, update and uninstall. Each callback logs
 * before and after calling an overridable hook, and the hooks here do nothing. Exceptions from a
 * hook are logged and rethrown. WarnIfThrows lets a subclass run steps whose failure should only
 * log a warning.
 */
using System;
using log4net;
using NuGet;
using Squirrel;

namespace EvleLio
{
    public class SquirrelEventsHandler
    {
        public SquirrelEventsHandler()
        {
            Log = LogManager.GetLogger(GetType());
        }

        protected ILog Log { get; }

        public void HandleEvents()
        {
            // The UpdateManager is built with an empty update URL. Here it is only passed to the
            // hooks, and it is disposed when HandleEvents returns.
            using (var mgr = new UpdateManager(string.Empty))
            {
                SquirrelAwareApp.HandleEvents(
                    v =>
                    {
                        Log.Info($"Installing version {ToString(v)}");
                        InvokeHandler(OnInitialInstall, mgr, v);
                        Log.Info($"Installed version {ToString(v)}");
                    },
                    v =>
                    {
                        Log.Info($"Updating to version {ToString(v)}");
                        InvokeHandler(OnAppUpdate, mgr, v);
                        Log.Info($"Updated to version {ToString(v)}");
                    },
                    null,
                    v =>
                    {
                        Log.Info($"Uninstalling version {ToString(v)}");
                        InvokeHandler(OnAppUninstall, mgr, v);
                        Log.Info($"Uninstalled version {ToString(v)}");
                    });
            }
        }

        protected virtual void OnInitialInstall(UpdateManager mgr, Version v)
        {
        }

        protected virtual void OnAppUpdate(UpdateManager mgr, Version v)
        {
        }

        protected virtual void OnAppUninstall(UpdateManager mgr, Version v)
        {
        }

        private void InvokeHandler(Action<UpdateManager, Version> handler, UpdateManager mgr, Version v)
        {
            try
            {
                handler(mgr, v);
            }
            catch (Exception e)
            {
                Log.Error("", e);
                // Rethrowing keeps the original stack trace and skips the matching "Installed",
                // "Updated" or "Uninstalled" log line.
                throw;
            }
        }

        protected void WarnIfThrows(Action action, string message = "")
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Log.Warn(message, e);
            }
        }

        private static string ToString(Version v)
        {
            // Formats the version with three parts, for example "3.2.1".
            return v.ToString(3);
        }
    }
}
