/*
 * Wraps a list of per-report notification entries; each entry is a record, so entries with equal
 * values compare equal.
 */
using System.Collections.Generic;

namespace TelroRia.SDK.Model
{
  public class ReportHistoryNotificationResponse
  {
    /// <summary>
    /// Not initialized, so null until assigned.
    /// </summary>
    public List<ReportHistoryNotificationItem> Items
    {
      get;
      set;
    }
  }

  public record ReportHistoryNotificationItem 
  {
    /// <summary>
    /// Strings default to empty rather than null.
    /// </summary>
    public string BlobName { get; set; } = string.Empty;

    public string ReportName { get; set; } = string.Empty;

    public ReportHistoryItemStatus Status { get; set; }

    public bool IsUserNotified { get; set; }

    public bool IsViewed { get; set; }
  }
}
