using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json.Converters;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// Response to an rephrase
    /// </summary>
    [DataContract]
        public record RephraseResponse : IEquatable<RephraseResponse>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RephraseResponse" /> class.
        /// </summary>
        /// <param name="Tag">Tag.</param>
        /// <param name="SentencePositions">Positions of the suggested sentences in the response, relative to the request&#42; (optional).</param>
        /// <param name="Error">The error message - if there is one** (optional).</param>
        /// <param name="ResponseCode">The http response code*** - null if there&#39;s an error (optional).</param>
        /// <param name="RemainingCredits">The daily credits remaining for the client&#42;&#42;&#42;&#42; (optional).</param>
        /// <param name="CreditsUsedToday">The daily credits used for the client&#42;&#42;&#42;&#42; (optional).</param>
        /// <param name="ConsentObtained">true if the user has confirmed they consent to data sharing*****&lt;br/&gt;This is a GDPR feature - only rely on this once you get a true response once. (optional).</param>
        /// <param name="OriginalLanguage">The original language tag**** (optional).</param>
        /// <param name="TargetLanguage">The target language tag***** (optional).</param>
        public RephraseResponse(ExternalTag Tag = default(ExternalTag), List<SentencePosition> SentencePositions = default(List<SentencePosition>), string Error = default(string), Nullable<int> ResponseCode = default(Nullable<int>), Nullable<int> RemainingCredits = default(Nullable<int>), Nullable<int> CreditsUsedToday = default(Nullable<int>), Nullable<bool> ConsentObtained = default(Nullable<bool>), string OriginalLanguage = default(string), string TargetLanguage = default(string))
        {
            this.Tag = Tag;
            this.SentencePositions = SentencePositions;
            this.Error = Error;
            this.ResponseCode = ResponseCode;
            this.RemainingCredits = RemainingCredits;
            this.CreditsUsedToday = CreditsUsedToday;
            this.ConsentObtained = ConsentObtained;
            this.OriginalLanguage = OriginalLanguage;
            this.TargetLanguage = TargetLanguage;
        }
        
        /// <summary>
        /// Gets or Sets Tag
        /// </summary>
        [DataMember(Name = "Tag", EmitDefaultValue = false)]
        public ExternalTag Tag { get; set; }

        /// <summary>
        /// Positions of the suggested sentences in the response, relative to the request*
        /// </summary>
        /// <value>Positions of the suggested sentences in the response, relative to the request*</value>
        [DataMember(Name = "SentencePositions", EmitDefaultValue = false)]
        public List<SentencePosition> SentencePositions { get; set; }

        /// <summary>
        /// The error message - if there is one**
        /// </summary>
        /// <value>The error message - if there is one**</value>
        [DataMember(Name = "Error", EmitDefaultValue = false)]
        public string Error { get; set; }

        /// <summary>
        /// The http response code*** - null if there&#39;s an error
        /// </summary>
        /// <value>The http response code*** - null if there&#39;s an error</value>
        [DataMember(Name = "ResponseCode", EmitDefaultValue = false)]
        public Nullable<int> ResponseCode { get; set; }

        /// <summary>
        /// The daily credits remaining for the client****
        /// </summary>
        /// <value>The daily credits remaining for the client****</value>
        [DataMember(Name = "RemainingCredits", EmitDefaultValue = false)]
        public Nullable<int> RemainingCredits { get; set; }

        /// <summary>
        /// The daily credits used for the client****
        /// </summary>
        /// <value>The daily credits used for the client****</value>
        [DataMember(Name = "CreditsUsedToday", EmitDefaultValue = false)]
        public Nullable<int> CreditsUsedToday { get; set; }

        /// <summary>
        /// true if the user has confirmed they consent to data sharing*****&lt;br/&gt;This is a GDPR feature - only rely on this once you get a true response once.
        /// </summary>
        /// <value>true if the user has confirmed they consent to data sharing*****&lt;br/&gt;This is a GDPR feature - only rely on this once you get a true response once.</value>
        [DataMember(Name = "ConsentObtained", EmitDefaultValue = false)]
        public Nullable<bool> ConsentObtained { get; set; }

        /// <summary>
        /// The original language tag****
        /// </summary>
        /// <value>The original language tag****</value>
        [DataMember(Name = "OriginalLanguage", EmitDefaultValue = false)]
        public string OriginalLanguage { get; set; }

        /// <summary>
        /// The target language tag*****
        /// </summary>
        /// <value>The target language tag*****</value>
        [DataMember(Name = "TargetLanguage", EmitDefaultValue = false)]
        public string TargetLanguage { get; set; }
    }
}
