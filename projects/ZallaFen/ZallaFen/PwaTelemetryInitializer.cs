using BrideDor.PritenoService;
using CalnoVex;
using SyvaVo;

namespace ZallaFen
{
    /// <summary>
    /// The desktop app's telemetry initializer (App.ConfigureTelemetry): the common properties of
    /// <see cref="PwaTelemetryInitializerBase"/> for the Windows app, with the signed-in user's id.
    /// </summary>
    internal class PwaTelemetryInitializer : PwaTelemetryInitializerBase
    {
        public PwaTelemetryInitializer(bool trackDotNetVersion)
            : base(PRITENOProduct.WindowsApp, typeof(PwaTelemetryInitializer).Assembly.GetName().Version.ToString(), trackDotNetVersion)
        {
        }

        protected override string GetUserId() =>
            AuthenticationService.Current.IsSignedIn ? AuthenticationService.Current.User.Details?.Id?.ToString() ?? string.Empty : string.Empty;
    }
}
