/*
 * Abstract base adding style, document type and language to derived requests.
 */
using SyvaVo;

namespace TelroRia.SDK.Model
{
  public abstract class RequestBase
  {
    public WritingStyleShared? Style
    {
      get;
      set;
    }

    /// <summary>
    /// Null means no document type given.
    /// </summary>
    public long? DocumentType
    {
      get;
      set;
    }

    public Language Language
    {
      get;
      set;
    }
  }
}
