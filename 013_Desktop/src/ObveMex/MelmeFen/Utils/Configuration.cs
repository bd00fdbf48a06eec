using MelmeFen.HighlightsOverlay;
using GalaSoft.MvvmLight.Ioc;

namespace MelmeFen
{
    public static class Configuration
    {
        /// <summary>
        /// Configures views and other classes used to inject ViewModels and Services
        /// </summary>
        public static void Configure()
        {
            SimpleIoc.Default.Register<ICorrectionContextExtractor, CorrectionContextExtractor>();
            SimpleIoc.Default.Register<ITextUtils, DesktopTextUtils>();
        }
    }
}
