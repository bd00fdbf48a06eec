using BrideDor;
using TelroRia.SDK.Model;
using EvleLio.Common.MainRibbonMnu;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BrideDor.PritenoService;
using MelmeFen.Utils;
using System.Windows.Threading;
using MelmeFen.Realtime;

public static class ModuleInitializer
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    public static void Initialize()
    {
        if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
        {
            // we don't want this to hit a worker thread, we want the initialization to take place on an STA thread.
            return;
        }

		Task.Run(() => LoggingInitializer.EnsureInitialized());
		Task.Run(() => MainRibbonMenuUtil.AllMenuItems);
		
        CommonInitializer.Initialize();
        DisableLegacyFipsThrow();

			// Start the UI thread TaskRunner - must be first thing that's executed on UI thread.
			TaskRunner.Start(Dispatcher.CurrentDispatcher);

		Task.Run(() => AuthenticationService.Current.User.Details);
	}

    public static void DisableLegacyFipsThrow()
    {
        try
        {
            // equivalent to AppContext.SetSwitch("Switch.System.Security.Cryptography.UseLegacyFipsThrow", false);
            Type.GetType("System.AppContext", throwOnError: false)
                ?.GetMethod("SetSwitch")
                .Invoke(null, new object[] { @"Switch.System.Security.Cryptography.UseLegacyFipsThrow", false });
        }
        catch
        {
            // suppress errors related to FIPS setting. It's OS-dependent and we don't want this preventing other changes from running.
        }
    }
}
