/*
 * Holds report content as two strings, Html and TOC, with no logic.
 */
namespace TelroRia.SDK.Model
{
  public class ReportHistoryItemResponse
  {
    public string Html
    {
      get;
      set;
    }

    public string TOC
    {
      get;
      set;
    }

  }
}
