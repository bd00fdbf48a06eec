// Stand-in for the VSTO runtime's Microsoft.VisualStudio.Tools.Applications.Runtime.CachedAttribute (Microsoft.Office.Tools.Common;
// not served by any registry here): it marks a field whose data the VSTO runtime caches in the document. The add-ins' older telemetry
// reads the VSTO runtime's version from the assembly that holds it.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class CachedAttribute : Attribute
    {
    }
}
