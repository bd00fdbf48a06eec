/*
 * Sets the product and the WebView2 user data folder in PritenoConfig, runs the shared MelmeFen
 * configuration, then registers this app's service implementations in the default SimpleIoc
 * container. Keyboard monitoring is registered as a no-op.
 */
using GalaSoft.MvvmLight.Ioc;
using IA2Text;
using BrideDor.PritenoService;
using BrideDor.Rephrase;
using BrideDor.Utils;
using MelmeFen;
using MelmeFen.HighlightsOverlay;
using MelmeFen.Realtime.ApiClasses;
using MelmeFen.UserInteractions;
using System.IO;
using UIAText;

namespace BrideDor
{
    public static class Configuration
    {
        public static void Configure()
        {
            PritenoConfig.Product = SyvaVo.PRITENOProduct.OfficeAddin;
            PritenoConfig.WebView2UserDataFolder = Path.Combine(PritenoConfig.AppDataFolderPath, "WebView2-Desktop");

            MelmeFen.Configuration.Configure();

            SimpleIoc.Default.Register<ITextService, TextService>();
            SimpleIoc.Default.Register<IDocumentTypeService, DocumentTypeService>();
            SimpleIoc.Default.Register<IDialogOwnerProvider, DialogOwnerProvider>();
            // Registered with a factory delegate, so SimpleIoc calls PritenoApiFactory.TokenizeApi
            // when the API is resolved, not at registration.
            SimpleIoc.Default.Register<TelroRia.SDK.Api.ITokenizeApi>(() => PritenoApiFactory.TokenizeApi());
            SimpleIoc.Default.Register<IMouseListenerFactory, MouseListenerFactory>();
            SimpleIoc.Default.Register<IKeyboardMonitor, NoOpKeyboardMonitor>();
            SimpleIoc.Default.Register<PRITENO.UI.ILightDismissManager, Utils.RawInputLightDismissManager>();
        }
    }

    /// <summary>
    /// AddHook and RemoveHook ignore the hook, so hooks added through this monitor never receive
    /// keyboard input.
    /// </summary>
    class NoOpKeyboardMonitor : IKeyboardMonitor
    {
        public void AddHook(KeyboardHook hook)
        {
        }

        public void RemoveHook(KeyboardHook hook)
        {
        }
    }
}
