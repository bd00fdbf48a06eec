/*
 * Responds to Squirrel install, update and uninstall hooks by managing the exe shortcut,
 * auto-start and a user-level SAL_FORCE_IACCESSIBLE2 variable. Shortcut calls run directly, while
 * each optional step is wrapped in WarnIfThrows so one failure does not stop the others.
 */
using ZallaFen.Utils;
using EvleLio;
using System;
using Squirrel;

namespace ZallaFen
{
    class InstallEventsHandler : SquirrelEventsHandler
    {
        private const string SAL_FORCE_IACCESSIBLE2 = "SAL_FORCE_IACCESSIBLE2";

        protected override void OnInitialInstall(UpdateManager mgr, Version v)
        {
            mgr.CreateShortcutForThisExe();

            WarnIfThrows(() => AutoStart.IsEnabled = true);
            WarnIfThrows(EnableAccessibilityForLibreOffice);
        }

        protected override void OnAppUpdate(UpdateManager mgr, Version v)
        {
            mgr.CreateShortcutForThisExe();

            WarnIfThrows(() => AutoStart.Update());
            WarnIfThrows(EnableAccessibilityForLibreOffice);
        }

        protected override void OnAppUninstall(UpdateManager mgr, Version v)
        {
            WarnIfThrows(() => AutoStart.IsEnabled = false);
            // Passing null deletes the user-level variable that installs and updates set.
            WarnIfThrows(() => Environment.SetEnvironmentVariable(SAL_FORCE_IACCESSIBLE2, null, EnvironmentVariableTarget.User));

            mgr.RemoveShortcutForThisExe();
        }

        private void EnableAccessibilityForLibreOffice()
        {
            // The check reads this process's environment block; when it is not "1", the user-level
            // value is written, which affects processes started afterwards.
            if (Environment.GetEnvironmentVariable(SAL_FORCE_IACCESSIBLE2) != "1")
            {
                Environment.SetEnvironmentVariable(SAL_FORCE_IACCESSIBLE2, "1", EnvironmentVariableTarget.User);
            }
        }
    }
}
