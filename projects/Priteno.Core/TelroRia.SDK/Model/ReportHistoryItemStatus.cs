namespace TelroRia.SDK.Model
{
    public enum ReportHistoryItemStatus
    {
        Pending,
        Completed,
        Failed,
    }
}
