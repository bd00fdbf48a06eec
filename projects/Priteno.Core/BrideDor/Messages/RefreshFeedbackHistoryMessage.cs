namespace BrideDor.Messages
{
    /// <summary>
    /// Sent when a report was stored in the feedback history, so that open history lists reload.
    /// </summary>
    public class RefreshFeedbackHistoryMessage
    {
    }
}
