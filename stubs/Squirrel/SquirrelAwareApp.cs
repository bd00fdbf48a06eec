// Stand-in for Squirrel.Windows' SquirrelAwareApp (the package is not served here).
// It reads the "--squirrel-<event> VERSION" arguments that Squirrel's Update.exe passes to an app and calls the matching hook;
// then, as Squirrel does, it ends the process (an installer event never goes on to start the app; -1 if the hook threw), unless a
// test runner hosts it.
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
                "--squirrel-install" => onInitialInstall ?? (_ => { }),
                "--squirrel-updated" => onAppUpdate ?? (_ => { }),
                "--squirrel-obsolete" => onAppObsoleted ?? (_ => { }),
                "--squirrel-uninstall" => onAppUninstall ?? (_ => { }),
                _ => null,
            };
            if (hook == null)
            {
                return;
            }

            var exitCode = 0;
            try
            {
                hook(new Version(args[1]));
            }
            catch (Exception)
            {
                // Squirrel logs a failed hook and ends the process with -1 (the hooks log their own errors).
                exitCode = -1;
            }

            if (!InUnitTestRunner())
            {
                Environment.Exit(exitCode);
            }
        }

        // Squirrel's (Splat's ModeDetector) test: a test framework's assembly is loaded.
        private static bool InUnitTestRunner()
        {
            var testAssemblies = new[] { "CSUNIT", "NUNIT", "XUNIT", "MBUNIT", "NBEHAVE", "VISUALSTUDIO.QUALITYTOOLS", "FIXIE", "NCRUNCH" };
            return AppDomain.CurrentDomain.GetAssemblies().Any(a => testAssemblies.Any(name => a.FullName.ToUpperInvariant().Contains(name)));
        }
    }
}
