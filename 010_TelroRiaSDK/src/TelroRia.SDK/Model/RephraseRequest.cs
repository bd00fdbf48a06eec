using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// Request to rephrase
    /// </summary>
    [DataContract]
        public record RephraseRequest : IEquatable<RephraseRequest>
    { 
        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum LanguageEnum
        {

            /// <summary>
            /// Enum EnUSEnum for en_US
            /// </summary>
            [EnumMember(Value = "en_US")]
            EnUS,

            /// <summary>
            /// Enum EnUKEnum for en_UK
            /// </summary>
            [EnumMember(Value = "en_UK")]
            EnUK,

            /// <summary>
            /// Enum EnAUEnum for en_AU
            /// </summary>
            [EnumMember(Value = "en_AU")]
            EnAU,

            /// <summary>
            /// Enum EnCAEnum for en_CA
            /// </summary>
            [EnumMember(Value = "en_CA")]
            EnCA,

            /// <summary>
            /// Enum EnEnum for en
            /// </summary>
            [EnumMember(Value = "en")]
            En,

            /// <summary>
            /// Enum EsEnum for es
            /// </summary>
            [EnumMember(Value = "es")]
            Es
        }

        /// <summary>
        /// Gets or Sets Language
        /// </summary>
        [DataMember(Name = "Language", EmitDefaultValue = false)]
        public LanguageEnum? Language { get; set; }

        [Newtonsoft.Json.JsonConstructor]
        protected RephraseRequest() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="RephraseRequest" /> class.
        /// </summary>
        /// <param name="Text">The text to be rephrased** (required).</param>
        /// <param name="Model">(optional)*** (default to &quot;RephraseCreative&quot;).</param>
        /// <param name="SentenceIndex">Index to differentiate objects with the same text (optional).</param>
        /// <param name="SelectionStart">The zero-indexed start character for the selection (optional).</param>
        /// <param name="SelectionEnd">The zero-indexed end character for the selection (optional).</param>
        /// <param name="Context">The text before and after what&#x27;s selected used for context**** (optional).</param>
        /// <param name="Language">Language (optional, default to en).</param>
        /// <param name="ConsentObtained">true if the API Client has asked the user for consent to share their text and received consent.&lt;br/&gt;Use false if you have not asked for and received such consent.&lt;br/&gt;This is a GDPR feature - do not set to true without consent. (optional).</param>
        public RephraseRequest(string Text = default(string), string Model = default(string), Nullable<int> SentenceIndex = default(Nullable<int>), Nullable<int> SelectionStart = default(Nullable<int>), Nullable<int> SelectionEnd = default(Nullable<int>), string Context = default(string), LanguageEnum? Language = LanguageEnum.En, Nullable<bool> ConsentObtained = default(Nullable<bool>))
        {
            // to ensure "Text" is required (not null)
            if (Text == null)
            {
                throw new System.IO.InvalidDataException("Text is a required property for RephraseRequest and cannot be null");
            }
            else
            {
                this.Text = Text;
            }
            this.Model = Model;
            this.SentenceIndex = SentenceIndex;
            this.SelectionStart = SelectionStart;
            this.SelectionEnd = SelectionEnd;
            this.Context = Context;
            // use default value if no "Language" provided
            if (Language == null)
            {
                this.Language = LanguageEnum.En;
            }
            else
            {
                this.Language = Language;
            }
            this.ConsentObtained = ConsentObtained;
        }
        
        /// <summary>
        /// The text to be rephrased**
        /// </summary>
        /// <value>The text to be rephrased**</value>
        [DataMember(Name = "Text", EmitDefaultValue = false)]
        public string Text { get; set; }

        /// <summary>
        /// (optional)***
        /// </summary>
        /// <value>(optional)***</value>
        [DataMember(Name = "Model", EmitDefaultValue = false)]
        public string Model { get; set; }

        /// <summary>
        /// Index to differentiate objects with the same text
        /// </summary>
        /// <value>Index to differentiate objects with the same text</value>
        [DataMember(Name = "SentenceIndex", EmitDefaultValue = false)]
        public Nullable<int> SentenceIndex { get; set; }

        /// <summary>
        /// The zero-indexed start character for the selection
        /// </summary>
        /// <value>The zero-indexed start character for the selection</value>
        [DataMember(Name = "SelectionStart", EmitDefaultValue = false)]
        public Nullable<int> SelectionStart { get; set; }

        /// <summary>
        /// The zero-indexed end character for the selection
        /// </summary>
        /// <value>The zero-indexed end character for the selection</value>
        [DataMember(Name = "SelectionEnd", EmitDefaultValue = false)]
        public Nullable<int> SelectionEnd { get; set; }

        /// <summary>
        /// The text before and after what&#39;s selected used for context****
        /// </summary>
        /// <value>The text before and after what&#39;s selected used for context****</value>
        [DataMember(Name = "Context", EmitDefaultValue = false)]
        public string Context { get; set; }

        /// <summary>
        /// true if the API Client has asked the user for consent to share their text and received consent.&lt;br/&gt;Use false if you have not asked for and received such consent.&lt;br/&gt;This is a GDPR feature - do not set to true without consent.
        /// </summary>
        /// <value>true if the API Client has asked the user for consent to share their text and received consent.&lt;br/&gt;Use false if you have not asked for and received such consent.&lt;br/&gt;This is a GDPR feature - do not set to true without consent.</value>
        [DataMember(Name = "ConsentObtained", EmitDefaultValue = false)]
        public Nullable<bool> ConsentObtained { get; set; }
    }
}
