namespace BrideDor.ViewModels.SummaryReport
{
    /// <summary>The summary-style reports a summary window shows.</summary>
    public enum SummaryReportKind
    {
        Summary,
        Critique,
        /// <summary>Outlook's summary.</summary>
        Rich,
        /// <summary>Word's summary.</summary>
        Friendly,
        /// <summary>Word's critique.</summary>
        BetaReader,
        /// <summary>The legacy report list's names.</summary>
        SumaryView = Summary,
        CriticalView = Critique,
        /// <summary>The reports panel's name of the summary.</summary>
        Realtime = Summary,
    }
}
