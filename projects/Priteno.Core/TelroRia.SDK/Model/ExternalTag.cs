using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// A tag the server found in a text
    /// </summary>
    [DataContract]
    public partial class ExternalTag
    {
        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name="Text", EmitDefaultValue=false)]
        public string Text { get; set; }

        /// <summary>
        /// Gets or Sets StartPos
        /// </summary>
        [DataMember(Name="StartPos", EmitDefaultValue=false)]
        public int StartPos { get; set; }

        /// <summary>
        /// Gets or Sets EndPos
        /// </summary>
        [DataMember(Name="EndPos", EmitDefaultValue=false)]
        public int EndPos { get; set; }

        /// <summary>
        /// Gets or Sets Report
        /// </summary>
        [DataMember(Name="Report", EmitDefaultValue=false)]
        public string Report { get; set; }

        /// <summary>
        /// Gets or Sets Urls
        /// </summary>
        [DataMember(Name="Urls", EmitDefaultValue=false)]
        public List<string> Urls { get; set; }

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
        /// Gets or Sets Hint
        /// </summary>
        [DataMember(Name="Hint", EmitDefaultValue=false)]
        public string Hint { get; set; }

        /// <summary>
        /// Gets or Sets Suggestions
        /// </summary>
        [DataMember(Name="Suggestions", EmitDefaultValue=false)]
        public List<string> Suggestions { get; set; }

        /// <summary>
        /// Gets or Sets HelpId
        /// </summary>
        [DataMember(Name="HelpId", EmitDefaultValue=false)]
        public string HelpId { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets Invisible
        /// </summary>
        [DataMember(Name="Invisible", EmitDefaultValue=false)]
        public bool Invisible { get; set; }

        /// <summary>
        /// Gets or Sets Color
        /// </summary>
        [DataMember(Name="Color", EmitDefaultValue=false)]
        public int? Color { get; set; }

        /// <summary>
        /// Gets or Sets HelpArticleId
        /// </summary>
        [DataMember(Name="HelpArticleId", EmitDefaultValue=false)]
        public long? HelpArticleId { get; set; }

        /// <summary>
        /// Gets or Sets RealtimeCategory
        /// </summary>
        [DataMember(Name="RealtimeCategory", EmitDefaultValue=false)]
        public string RealtimeCategory { get; set; }

        /// <summary>
        /// Gets or Sets RealtimeColor
        /// </summary>
        [DataMember(Name="RealtimeColor", EmitDefaultValue=false)]
        public string RealtimeColor { get; set; }

        /// <summary>
        /// Gets or Sets RephraseContext
        /// </summary>
        [DataMember(Name="RephraseContext", EmitDefaultValue=false)]
        public string RephraseContext { get; set; }

        /// <summary>
        /// Gets or Sets RephraseModel
        /// </summary>
        [DataMember(Name="RephraseModel", EmitDefaultValue=false)]
        public string RephraseModel { get; set; }

        /// <summary>
        /// Gets or Sets AllowOverlaps
        /// </summary>
        [DataMember(Name="AllowOverlaps", EmitDefaultValue=false)]
        public bool AllowOverlaps { get; set; }

        /// <summary>
        /// Gets or Sets HashId
        /// </summary>
        [DataMember(Name="HashId", EmitDefaultValue=false)]
        public string HashId { get; set; }

        /// <summary>
        /// Gets or Sets PremiumState
        /// </summary>
        [DataMember(Name="PremiumState", EmitDefaultValue=false)]
        public PremiumDocTagState PremiumState { get; set; }

        /// <summary>
        /// Gets or Sets Example
        /// </summary>
        [DataMember(Name="Example", EmitDefaultValue=false)]
        public ExampleReplacement Example { get; set; }
    }
}
