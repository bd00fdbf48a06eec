using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using BrideDor;
using BrideDor.ApplicationShared;
using BrideDor.PritenoService;
using BrideDor.Views.Dialogs.SettingsControl;
using MelmeFen.Utils;
using EvleLio.Common;
using EvleLio.Common.MainRibbonMnu;

/// <summary>
/// Used by the ModuleInit. All code inside the Initialize method is ran as soon as the assembly is loaded.
/// </summary>
public static class ModuleInitializer {
    /// <summary>
    /// Initializes the module.
    /// </summary>
    [ModuleInitializer]
    public static void Initialize() {
        if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA) {
            return;
        }

        Task.Run(LoggingInitializer.EnsureInitialized);
        Task.Run(() => MainRibbonMenuUtil.AllMenuItems);
        CommonInitializer.Initialize();
        DisableLegacyFipsThrow();

        TaskRunner.Start(Dispatcher.CurrentDispatcher);

        Task.Run(() => AuthenticationService.Current.User.Details);
    }

    public static void DisableLegacyFipsThrow() {
        try {
            System.Type.GetType("System.AppContext", false)?.GetMethod("SetSwitch").Invoke(null,
                new object[] { "Switch.System.Security.Cryptography.UseLegacyFipsThrow", false }
            );
        } catch {
            // ignored
        }
    }
}
