namespace TelroRia.SDK.Model
{
    public enum ReportHistoryItemStatus
    {
    }
}
