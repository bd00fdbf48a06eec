/*
 * Lowercase string keys that name report variants, including the realtime base with acronym and
 * light forms.
 */
namespace SyvaVo
{
    public static class ReportNames{
        public const string
            AllConsistency = "allconsistency",
            GrammarHeavy   = "grammarheavy",
            Realtime       = "realtime",
            RealtimeAcronym= "realtime_acronym",
            RealtimeLight  = "realtime_light";
    }
}
