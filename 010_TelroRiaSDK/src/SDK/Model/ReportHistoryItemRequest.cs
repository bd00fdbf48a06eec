/*
 * Holds a single settable blob name string, with no validation.
 */
namespace TelroRia.SDK.Model
{
  public class ReportHistoryItemRequest
  {
    public string BlobName
    {
      get;
      set;
    }
  }
}
