namespace ZallaFen.ViewModels
{
    /// <summary>What the reports panel shows.</summary>
    public enum ReportsPanelState
    {
        List,
        Loading,
        Details,
        DocumentEmpty,
        Error,
        NotSupported
    }

    /// <summary>An entry of a report list that the user can click.</summary>
    public interface IReportListItem
    {
        void OnClick();
    }
}
