/*
 * Configures an "nlp" report with a localized title and text and no writing styles.
 */
using SyvaVo.Resources;

namespace SyvaVo
{
    public class SensoryReport : PritenoReport
    {
        public SensoryReport() : base("nlp", PritenoSharedStrings.Sensory_Report, PritenoSharedStrings.Sensory_Report_Text, true, 120, new WritingStyleShared[0])
        {
        }

        /// <summary>
        /// Builds a new one-element array on each call, holding only ReportLanguage's default
        /// value.
        /// </summary>
        public override ReportLanguage[] RelevantLanguages => new ReportLanguage[1];
    }
}
