using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// A statistic of a text, with one value or a list of values
    /// </summary>
    [DataContract]
    public partial class ExternalTextStat
    {
        /// <summary>
        /// Gets or Sets StatType
        /// </summary>
        [DataMember(Name="StatType", EmitDefaultValue=false)]
        public string StatType { get; set; }

        /// <summary>
        /// Gets or Sets Values
        /// </summary>
        [DataMember(Name="Values", EmitDefaultValue=false)]
        public List<double> Values { get; set; }

        /// <summary>
        /// Gets or Sets RealtimeTagsCategories
        /// </summary>
        [DataMember(Name="RealtimeTagsCategories", EmitDefaultValue=false)]
        public string[] RealtimeTagsCategories { get; set; }
    }
}
