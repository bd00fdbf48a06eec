using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelroRia.SDK.Model
{
    [DataContract]
    public partial class ParagraphStats
    {
        /// <summary>
        /// The paragraph's statistics, as the text analysis returns them for each paragraph
        /// </summary>
        [DataMember(Name="Stats", EmitDefaultValue=false)]
        public List<ExternalTextStat> Stats { get; set; }
    }
}
