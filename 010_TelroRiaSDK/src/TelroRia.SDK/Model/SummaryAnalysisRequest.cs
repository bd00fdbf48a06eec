using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using OpenAPIDateConverter = TelroRia.SDK.Client.OpenAPIDateConverter;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// SummaryAnalysisRequest
    /// </summary>
    [DataContract(Name = "SummaryAnalysisRequest")]
    public record SummaryAnalysisRequest 
    {
        /// <summary>
        /// Defines Style
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StyleEnum
        {
            /// <summary>
            /// Enum NotSet for "NotSet"
            /// </summary>
            [EnumMember(Value = "NotSet")]
            NotSet = 0,
            
            /// <summary>
            /// Enum General for "General"
            /// </summary>
            [EnumMember(Value = "General")]
            General = 1,
            
            /// <summary>
            /// Enum Academic for "Academic"
            /// </summary>
            [EnumMember(Value = "Academic")]
            Academic = 2,
            
            /// <summary>
            /// Enum Business for "Business"
            /// </summary>
            [EnumMember(Value = "Business")]
            Business = 3,
            
            /// <summary>
            /// Enum Technical for "Technical"
            /// </summary>
            [EnumMember(Value = "Technical")]
            Technical = 4,
            
            /// <summary>
            /// Enum Creative for "Creative"
            /// </summary>
            [EnumMember(Value = "Creative")]
            Creative = 5,
            
            /// <summary>
            /// Enum Casual for "Casual"
            /// </summary>
            [EnumMember(Value = "Casual")]
            Casual = 6,
            
            /// <summary>
            /// Enum Web for "Web"
            /// </summary>
            [EnumMember(Value = "Web")]
            Web = 7,
            
            /// <summary>
            /// Enum Script for "Script"
            /// </summary>
            [EnumMember(Value = "Script")]
            Script = 8
        }

        /// <summary>
        /// Gets or Sets Style
        /// </summary>
        [DataMember(Name = "Style", EmitDefaultValue = false)]
        public StyleEnum? Style { get; set; }
        /// <summary>
        /// Defines Language
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum LanguageEnum
        {
            /// <summary>
            /// Enum EnUS for "en_US"
            /// </summary>
            [EnumMember(Value = "en_US")]
            EnUS = 0,
            
            /// <summary>
            /// Enum EnUK for "en_UK"
            /// </summary>
            [EnumMember(Value = "en_UK")]
            EnUK = 1,
            
            /// <summary>
            /// Enum EnAU for "en_AU"
            /// </summary>
            [EnumMember(Value = "en_AU")]
            EnAU = 2,
            
            /// <summary>
            /// Enum EnCA for "en_CA"
            /// </summary>
            [EnumMember(Value = "en_CA")]
            EnCA = 3,
            
            /// <summary>
            /// Enum En for "en"
            /// </summary>
            [EnumMember(Value = "en")]
            En = 4,
            
            /// <summary>
            /// Enum Es for "es"
            /// </summary>
            [EnumMember(Value = "es")]
            Es = 5
        }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [DataMember(Name = "Language", EmitDefaultValue = false)]
        public LanguageEnum? Language { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryAnalysisRequest" /> class.
        /// </summary>
        /// <param name="Text">Text.</param>
        /// <param name="Formatting">Formatting.</param>
        /// <param name="Settings">Settings (required).</param>
        /// <param name="Reports">Refer to the &#39;Reports&#39; section of this document for more information.</param>
        /// <param name="StatusOnly">Set this to true if you want to only get the status of the request and not the actual results. That may be useful for getting long-running requests.</param>
        /// <param name="IncludeTOC">By default this is false, set this to true if you want to retrieve a Table of Contents for this request as a string. This is useful if you are doing multiple requests and want to combine the Table of Contents.</param>
        /// <param name="CombineTOC">If you are doing multiple requests, set this to true to return a single Table of Contents instead of one for each request.</param>
        /// <param name="IncludeTopTags">Defines if tags of new words, and some top word frequencies are return. &lt;br/&gt; If a value &gt; 0 more information about word usage is returned: &lt;br/&gt; &lt;ul&gt;  &lt;li&gt;NewWordsAnalysis: new words, that only appear in this text.&lt;/li&gt;  &lt;li&gt;TopTermsFrequencyAnalysis: The most used words in the text, with their frequency (how often they occur).&lt;/li&gt;  &lt;li&gt;TopPhrasesFrequencyAnalysis: The most used phrases in the text, with their frequency (how often they occur).&lt;/li&gt; &lt;/ul&gt;.</param>
        /// <param name="Style">Specify the style of writing for the text. This style must exist in your style library. Examples are: &lt;ui&gt;&lt;li&gt;&#39;Notset&#39;.&lt;/li&gt; &lt;li&gt;&#39;General&#39;.&lt;/li&gt;&lt;li&gt;&#39;Academic&#39;.&lt;/li&gt;&lt;li&gt;&#39;Business&#39;.&lt;/li&gt;&lt;li&gt;&#39;Technical&#39;.&lt;/li&gt; &lt;li&gt;&#39;Creative&#39;.&lt;/li&gt;&lt;li&gt;&#39;Casual&#39;.&lt;/li&gt;&lt;li&gt;&#39;Web&#39;.&lt;/li&gt;&lt;li&gt;&#39;Script&#39;.&lt;/li&gt;&lt;/ul&gt;  (default to StyleEnum.General).</param>
        /// <param name="DocumentType">Inform the document type. Information received in a study made by resource &#39;Document Type Analysis&#39; (65 entries) on request: &#39;GET ~/api/v1/resource/documenttypes?sections&#x3D;1&#39;.</param>
        /// <param name="Language">Specify the language to be used in both the text and style (which must both use the same language). Could be (en_US, en_UK, en_AU, en_CA, en (General English), es (General Spanish) (default to LanguageEnum.En).</param>
        /// <param name="TeamId">TeamId. When passing in a style, you can also specify a teamId to pull that style from the team&#39;s Style library rather than from your Style Library.</param>
        [JsonConstructorAttribute]
        protected SummaryAnalysisRequest() { }
        public SummaryAnalysisRequest(string Text = default(string), List<TextFormatting> Formatting = default(List<TextFormatting>), AnalysisSettings Settings = default(AnalysisSettings), string Reports = default(string), bool? StatusOnly = default(bool?), bool? IncludeTOC = default(bool?), bool? CombineTOC = default(bool?), int? IncludeTopTags = default(int?), StyleEnum? Style = StyleEnum.General, long? DocumentType = default(long?), LanguageEnum? Language = LanguageEnum.En, string TeamId = default(string))
        {
            // to ensure "Text" is required (not null)
            if (Text == null) {
                throw new InvalidDataException("Text is a required property for SummaryAnalysisRequest and cannot be null");
            }
            this.Text = Text;
            // to ensure "Settings" is required (not null)
            if (Settings == null) {
                throw new InvalidDataException("Settings is a required property for SummaryAnalysisRequest and cannot be null");
            }
            this.Settings = Settings;
            // to ensure "Style" is required (not null)
            if (Style == null) {
                throw new InvalidDataException("Style is a required property for SummaryAnalysisRequest and cannot be null");
            }
            this.Style = Style;
            // to ensure "Language" is required (not null)
            if (Language == null) {
                throw new InvalidDataException("Language is a required property for SummaryAnalysisRequest and cannot be null");
            }
            this.Language = Language;
            this.Formatting = Formatting;
            this.Reports = Reports;
            this.StatusOnly = StatusOnly;
            this.IncludeTOC = IncludeTOC;
            this.CombineTOC = CombineTOC;
            this.IncludeTopTags = IncludeTopTags;
            this.DocumentType = DocumentType;
            this.TeamId = TeamId;
        }

        /// <summary>
        /// Gets or Sets Text
        /// </summary>
        [DataMember(Name = "Text", EmitDefaultValue = false)]
        public string Text { get; set; }

        /// <summary>
        /// Gets or Sets Formatting
        /// </summary>
        [DataMember(Name = "Formatting", EmitDefaultValue = false)]
        public List<TextFormatting> Formatting { get; set; }

        /// <summary>
        /// Gets or Sets Settings
        /// </summary>
        [DataMember(Name = "Settings", EmitDefaultValue = false)]
        public AnalysisSettings Settings { get; set; }

        /// <summary>
        /// Refer to the &#39;Reports&#39; section of this document for more information
        /// </summary>
        /// <value>Refer to the &#39;Reports&#39; section of this document for more information</value>
        [DataMember(Name = "Reports", EmitDefaultValue = false)]
        public string Reports { get; set; }

        /// <summary>
        /// Set this to true if you want to only get the status of the request and not the actual results. That may be useful for getting long-running requests.
        /// </summary>
        /// <value>Set this to true if you want to only get the status of the request and not the actual results. That may be useful for getting long-running requests.</value>
        [DataMember(Name = "StatusOnly", EmitDefaultValue = false)]
        public bool? StatusOnly { get; set; }

        /// <summary>
        /// By default this is false, set this to true if you want to retrieve a Table of Contents for this request as a string. This is useful if you are doing multiple requests and want to combine the Table of Contents.
        /// </summary>
        /// <value>By default this is false, set this to true if you want to retrieve a Table of Contents for this request as a string. This is useful if you are doing multiple requests and want to combine the Table of Contents.</value>
        [DataMember(Name = "IncludeTOC", EmitDefaultValue = false)]
        public bool? IncludeTOC { get; set; }

        /// <summary>
        /// If you are doing multiple requests, set this to true to return a single Table of Contents instead of one for each request.
        /// </summary>
        /// <value>If you are doing multiple requests, set this to true to return a single Table of Contents instead of one for each request.</value>
        [DataMember(Name = "CombineTOC", EmitDefaultValue = false)]
        public bool? CombineTOC { get; set; }

        /// <summary>
        /// Defines if tags of new words, and some top word frequencies are return. &lt;br/&gt; If a value &gt; 0 more information about word usage is returned: &lt;br/&gt; &lt;ul&gt;  &lt;li&gt;NewWordsAnalysis: new words, that only appear in this text.&lt;/li&gt;  &lt;li&gt;TopTermsFrequencyAnalysis: The most used words in the text, with their frequency (how often they occur).&lt;/li&gt;  &lt;li&gt;TopPhrasesFrequencyAnalysis: The most used phrases in the text, with their frequency (how often they occur).&lt;/li&gt; &lt;/ul&gt;
        /// </summary>
        /// <value>Defines if tags of new words, and some top word frequencies are return. &lt;br/&gt; If a value &gt; 0 more information about word usage is returned: &lt;br/&gt; &lt;ul&gt;  &lt;li&gt;NewWordsAnalysis: new words, that only appear in this text.&lt;/li&gt;  &lt;li&gt;TopTermsFrequencyAnalysis: The most used words in the text, with their frequency (how often they occur).&lt;/li&gt;  &lt;li&gt;TopPhrasesFrequencyAnalysis: The most used phrases in the text, with their frequency (how often they occur).&lt;/li&gt; &lt;/ul&gt;</value>
        [DataMember(Name = "IncludeTopTags", EmitDefaultValue = false)]
        public int? IncludeTopTags { get; set; }

        /// <summary>
        /// Inform the document type. Information received in a study made by resource &#39;Document Type Analysis&#39; (65 entries) on request: &#39;GET ~/api/v1/resource/documenttypes?sections&#x3D;1&#39;
        /// </summary>
        /// <value>Inform the document type. Information received in a study made by resource &#39;Document Type Analysis&#39; (65 entries) on request: &#39;GET ~/api/v1/resource/documenttypes?sections&#x3D;1&#39;</value>
        [DataMember(Name = "DocumentType", EmitDefaultValue = false)]
        public long? DocumentType { get; set; }

        /// <summary>
        /// When passing in a style, you can also specify a teamId to pull that style from the team&#39;s Style library rather than from your Style Library.
        /// </summary>
        /// <value>When passing in a style, you can also specify a teamId to pull that style from the team&#39;s Style library rather than from your Style Library.</value>
        [DataMember(Name = "TeamId", EmitDefaultValue = false)]
        public string TeamId { get; set; }

        /// <summary>
        /// Gets or Sets InternalTeamId
        /// </summary>
        [DataMember(Name = "InternalTeamId", EmitDefaultValue = false)]
        public long? InternalTeamId { get; private set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SummaryAnalysisRequest");
            sb.Append(" { ");
            if (PrintMembers(sb)) {
                sb.Append(' ');
            }
            sb.Append('}');
            return sb.ToString();
        }
        protected virtual bool PrintMembers(StringBuilder builder) {
            builder.Append($"Style = {this.Style}, Language = {this.Language}, Text = {this.Text}, Formatting = {this.Formatting}, Settings = {this.Settings}, Reports = {this.Reports}, StatusOnly = {this.StatusOnly}, IncludeTOC = {this.IncludeTOC}, CombineTOC = {this.CombineTOC}, IncludeTopTags = {this.IncludeTopTags}, DocumentType = {this.DocumentType}, TeamId = {this.TeamId}, InternalTeamId = {this.InternalTeamId}");
            return true;
        }

        /// <summary>
        /// Get the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = EqualityContract.GetHashCode();
                hashCode = (hashCode * -1521134295) + EqualityComparer<SummaryAnalysisRequest.StyleEnum?>.Default.GetHashCode(Style);
                hashCode = (hashCode * -1521134295) + EqualityComparer<SummaryAnalysisRequest.LanguageEnum?>.Default.GetHashCode(Language);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Text);
                hashCode = (hashCode * -1521134295) + EqualityComparer<List<TextFormatting>>.Default.GetHashCode(Formatting);
                hashCode = (hashCode * -1521134295) + EqualityComparer<AnalysisSettings>.Default.GetHashCode(Settings);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Reports);
                hashCode = (hashCode * -1521134295) + EqualityComparer<bool?>.Default.GetHashCode(StatusOnly);
                hashCode = (hashCode * -1521134295) + EqualityComparer<bool?>.Default.GetHashCode(IncludeTOC);
                hashCode = (hashCode * -1521134295) + EqualityComparer<bool?>.Default.GetHashCode(CombineTOC);
                hashCode = (hashCode * -1521134295) + EqualityComparer<int?>.Default.GetHashCode(IncludeTopTags);
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(DocumentType);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(TeamId);
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(InternalTeamId);
                return hashCode;
            }
        }

        public virtual bool Equals(SummaryAnalysisRequest other)
        {
            return (object)this == (object)other || (other is not null && this.EqualityContract == other.EqualityContract && EqualityComparer<SummaryAnalysisRequest.StyleEnum?>.Default.Equals(this.Style, other.Style) && EqualityComparer<SummaryAnalysisRequest.LanguageEnum?>.Default.Equals(this.Language, other.Language) && EqualityComparer<string>.Default.Equals(this.Text, other.Text) && EqualityComparer<List<TextFormatting>>.Default.Equals(this.Formatting, other.Formatting) && EqualityComparer<AnalysisSettings>.Default.Equals(this.Settings, other.Settings) && EqualityComparer<string>.Default.Equals(this.Reports, other.Reports) && EqualityComparer<bool?>.Default.Equals(this.StatusOnly, other.StatusOnly) && EqualityComparer<bool?>.Default.Equals(this.IncludeTOC, other.IncludeTOC) && EqualityComparer<bool?>.Default.Equals(this.CombineTOC, other.CombineTOC) && EqualityComparer<int?>.Default.Equals(this.IncludeTopTags, other.IncludeTopTags) && EqualityComparer<long?>.Default.Equals(this.DocumentType, other.DocumentType) && EqualityComparer<string>.Default.Equals(this.TeamId, other.TeamId) && EqualityComparer<long?>.Default.Equals(this.InternalTeamId, other.InternalTeamId));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryAnalysisRequest" /> class
        /// with parameters copied from the provided record instance.
        /// </summary>
        /// <param name="original">The instance to copy parameters from</param>
        /// <remarks>This is used by record 'with' expressions</remarks>
        protected SummaryAnalysisRequest(SummaryAnalysisRequest original)
        {
            this.Style = original.Style;
            this.Language = original.Language;
            this.Text = original.Text;
            this.Formatting = original.Formatting;
            this.Settings = original.Settings;
            this.Reports = original.Reports;
            this.StatusOnly = original.StatusOnly;
            this.IncludeTOC = original.IncludeTOC;
            this.CombineTOC = original.CombineTOC;
            this.IncludeTopTags = original.IncludeTopTags;
            this.DocumentType = original.DocumentType;
            this.TeamId = original.TeamId;
            this.InternalTeamId = original.InternalTeamId;
        }
    }
}
