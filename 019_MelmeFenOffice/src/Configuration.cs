/*
 * Adds two report names to PritenoConfig.RealtimeLightReports and registers the correction-context
 * extractor and Office text utilities in SimpleIoc.
 */
using GalaSoft.MvvmLight.Ioc;

namespace MelmeFen
{
    public static class Configuration
    {
        public static void Configure()
        {
            PritenoConfig.RealtimeLightReports.Add("realtime_acronym");
            PritenoConfig.RealtimeLightReports.Add("allconsistency");
            SimpleIoc.Default.Register<ICorrectionContextExtractor, CorrectionContextExtractor>();
            SimpleIoc.Default.Register<ITextUtils, OfficeTextUtils>();
        }
    }
}
