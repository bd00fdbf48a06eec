using System.Runtime.Serialization;

namespace TelroRia.SDK.Model
{
    [DataContract]
    public partial class ParagraphStats
    {
    }
}
