using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// A pattern the user asked to be no longer flagged
    /// </summary>
    [DataContract]
    public partial class IgnorePattern
    {
        /// <summary>
        /// Gets or Sets Report
        /// </summary>
        [DataMember(Name="Report", EmitDefaultValue=false)]
        public string Report { get; set; }

        /// <summary>
        /// Gets or Sets Category
        /// </summary>
        [DataMember(Name="Category", EmitDefaultValue=false)]
        public string Category { get; set; }

        /// <summary>
        /// Gets or Sets Subcategory
        /// </summary>
        [DataMember(Name="Subcategory", EmitDefaultValue=false)]
        public string Subcategory { get; set; }

        /// <summary>
        /// Gets or Sets Term
        /// </summary>
        [DataMember(Name="Term", EmitDefaultValue=false)]
        public string Term { get; set; }

        /// <summary>
        /// Gets or Sets HelpId
        /// </summary>
        [DataMember(Name="HelpId", EmitDefaultValue=false)]
        public string HelpId { get; set; }
    }
}
