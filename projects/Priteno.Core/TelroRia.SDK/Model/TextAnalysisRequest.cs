using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// A text to check with the given reports
    /// </summary>
    [DataContract]
    public partial class TextAnalysisRequest
    {
        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name="Text", EmitDefaultValue=false)]
        public string Text { get; set; }

        /// <summary>
        /// Gets or Sets Reports
        /// </summary>
        [DataMember(Name="Reports", EmitDefaultValue=false)]
        public string Reports { get; set; }

        /// <summary>
        /// Gets or Sets Formatting
        /// </summary>
        [DataMember(Name="Formatting", EmitDefaultValue=false)]
        public List<TextFormatting> Formatting { get; set; }

        /// <summary>
        /// Gets or Sets Style
        /// </summary>
        [DataMember(Name="Style", EmitDefaultValue=false)]
        public string Style { get; set; }

        /// <summary>
        /// Gets or Sets DocumentType
        /// </summary>
        [DataMember(Name="DocumentType", EmitDefaultValue=false)]
        public long? DocumentType { get; set; }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [DataMember(Name="Language", EmitDefaultValue=false)]
        public string Language { get; set; }
    }
}
