namespace BrideDor.StoryEdit
{
    /// <summary>A report kept in the user's report history (feedback history), as the archive and the report-ready popup open it.</summary>
    public class ReportHistoryItemInfo
    {
        public ReportHistoryItemInfo(string blobName, string reportName)
        {
            BlobName = blobName;
            ReportName = reportName;
        }

        /// <summary>The stored report's name on the server.</summary>
        public string BlobName { get; }

        public string ReportName { get; }
    }
}
