namespace ZallaFen.Reports
{
    /// <summary>Where the report that the report manager runs stands.</summary>
    public enum ReportState
    {
        None,
        Loading,
        Loaded,
        DocumentEmpty,
        Error
    }
}
