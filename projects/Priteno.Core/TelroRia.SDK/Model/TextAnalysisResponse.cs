using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// The tags and statistics of a checked text
    /// </summary>
    [DataContract]
    public partial class TextAnalysisResponse
    {
        /// <summary>
        /// Gets or Sets Tags
        /// </summary>
        [DataMember(Name="Tags", EmitDefaultValue=false)]
        public List<ExternalTag> Tags { get; set; }

        /// <summary>
        /// Gets or Sets Stats
        /// </summary>
        [DataMember(Name="Stats", EmitDefaultValue=false)]
        public ExternalTextStats Stats { get; set; }
    }
}
