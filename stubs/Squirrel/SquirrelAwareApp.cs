// Stand-in for Squirrel.Windows' SquirrelAwareApp (the package is not served here).
// It reads the "--squirrel-<event> VERSION" arguments that Squirrel's Update.exe passes to an app and calls the matching hook.
using System;
using System.Linq;

namespace Squirrel
{
    public static class SquirrelAwareApp
    {
        public static void HandleEvents(
            Action<Version> onInitialInstall = null,
            Action<Version> onAppUpdate = null,
            Action<Version> onAppObsoleted = null,
            Action<Version> onAppUninstall = null,
            Action onFirstRun = null,
            string[] arguments = null)
        {
            var args = arguments ?? Environment.GetCommandLineArgs().Skip(1).ToArray();
            if (args.Length == 0)
            {
                return;
            }

            if (args[0] == "--squirrel-firstrun")
            {
                onFirstRun?.Invoke();
                return;
            }

            if (args.Length < 2)
            {
                return;
            }

            var hook = args[0] switch
            {
                "--squirrel-install" => onInitialInstall,
                "--squirrel-updated" => onAppUpdate,
                "--squirrel-obsolete" => onAppObsoleted,
                "--squirrel-uninstall" => onAppUninstall,
                _ => null,
            };
            hook?.Invoke(new Version(args[1]));
        }
    }
}
