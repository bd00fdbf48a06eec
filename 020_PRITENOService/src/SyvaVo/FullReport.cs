/*
 * Report type whose name, display text, tag flag and excluded styles come from its caller, with
 * Order fixed at 10 and RelevantLanguages returning En and Es.
 */
namespace SyvaVo
{
    public class FullReport : PritenoReport
    {
        public FullReport(string name, string displayName, string description, bool canShowAsTags, params WritingStyleShared[] notrelevantStyles)
            : base(name, displayName, description, canShowAsTags, 10, notrelevantStyles)
        { }

        public override ReportLanguage[] RelevantLanguages
        {
            get {
                return new[] { ReportLanguage.En, ReportLanguage.Es };
            }
        }
    }
}
