/*
 * A plain data record for one report run. It records who ran it, the report, document, app and
 * blob names, the start and completion times, and the status, viewed, notified and deleted flags.
 * It has no logic.
 */
using System;

namespace TelroRia.SDK.Model
{
  public class ReportHistoryItem
  {
    public long Id
    {
      get;
      set;
    }
    public string Name
    {
      get;
      set;
    }
    public long UserId
    {
      get;
      set;
    }
    public string ReportName
    {
      get;
      set;
    }
    public string ReportSubName
    {
      get;
      set;
    }
    public string DocumentName
    {
      get;
      set;
    }
    public string AppName
    {
      get;
      set;
    }
    public string BlobName
    {
      get;
      set;
    }
    /// <summary>
    /// Both timestamps are non-nullable, so an unset value reads as DateTime.MinValue, not null.
    /// </summary>
    public DateTime ReportRunDateTime
    {
      get;
      set;
    }
    public DateTime ReportCompletedDateTime
    {
      get;
      set;
    }

    public ReportHistoryItemStatus Status
    {
      get;
      set;
    }

    public bool IsViewed
    {
      get;
      set;
    }

    public bool IsUserNotified
    {
      get;
      set;
    }

    public bool IsDeleted
    {
      get;
      set;
    }
  }
}
