using ManagedOffice;

namespace SyneDex
{
    // An Outlook window (explorer or inspector) that SyneDex tracks, as OutlookRibbon, OutlookAnalysisManager and
    // AngryWordChecker use it: its COM window, whether it is active, and the analysis of the message it edits (null when none).
    internal interface IOutlookWindow
    {
        ManagedObject ManagedComWindow { get; }

        bool Active { get; }

        OutlookAnalysisManager AnalysisManager { get; }

        bool IsRealtimeOn { get; }
    }
}
