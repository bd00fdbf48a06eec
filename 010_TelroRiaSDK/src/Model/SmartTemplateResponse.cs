using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// Response from analyzing text with a Smart Template
    /// </summary>
    [DataContract]
    public record  SmartTemplateResponse :  IEquatable<SmartTemplateResponse>
    {
        /// <summary>
        /// Gets or Sets AnalysisStatus
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum AnalysisStatusEnum
        {
            /// <summary>
            /// Enum Success for value: Success
            /// </summary>
            [EnumMember(Value = "Success")]
            Success = 0,

            /// <summary>
            /// Enum OutOfCredits for value: OutOfCredits
            /// </summary>
            [EnumMember(Value = "OutOfCredits")]
            OutOfCredits = 1,

            /// <summary>
            /// Enum ModelsGenerationError for value: ModelsGenerationError
            /// </summary>
            [EnumMember(Value = "ModelsGenerationError")]
            ModelsGenerationError = 2,

            /// <summary>
            /// Enum ModelsEmptyResults for value: ModelsEmptyResults
            /// </summary>
            [EnumMember(Value = "ModelsEmptyResults")]
            ModelsEmptyResults = 3
        }


        /// <summary>
        /// Gets or Sets AnalysisStatus
        /// </summary>
        [DataMember(Name = "AnalysisStatus", EmitDefaultValue = false)]
        public AnalysisStatusEnum? AnalysisStatus { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartTemplateResponse" /> class.
        /// </summary>
        /// <param name="ConsentObtained">True if consent to analysis has already been obtained (this is now deprecated).</param>
        /// <param name="Error">Error message, present only if the API returns an error.</param>
        /// <param name="Results">The results from the Smart Template creation..</param>
        /// <param name="AnalysisStatus">AnalysisStatus.</param>
        /// <param name="Bundles">Bundles.</param>
        /// <param name="RemainingCredits">The number of remaining premium credits that are accessible to this user today (UTC).</param>
        /// <param name="CreditsUsedToday">The number of premium credits used today already (UTC).</param>
        /// <param name="MaxDailyPremiumCredits">The maximum number of premium credits that are accessible to this user every day (UTC).</param>
        public SmartTemplateResponse(bool? ConsentObtained = default, string Error = default, List<string> Results = default, AnalysisStatusEnum? AnalysisStatus = default, List<SparksBundle> Bundles = default, int? RemainingCredits = default, int? CreditsUsedToday = default, int? MaxDailyPremiumCredits = default)
        {
            this.ConsentObtained = ConsentObtained;
            this.Error = Error;
            this.Results = Results;
            this.AnalysisStatus = AnalysisStatus;
            this.Bundles = Bundles;
            this.RemainingCredits = RemainingCredits;
            this.CreditsUsedToday = CreditsUsedToday;
            this.MaxDailyPremiumCredits = MaxDailyPremiumCredits;
        }

        /// <summary>
        /// True if consent to analysis has already been obtained (this is now deprecated)
        /// </summary>
        /// <value>True if consent to analysis has already been obtained (this is now deprecated)</value>
        [DataMember(Name = "ConsentObtained", EmitDefaultValue = false)]
        public bool? ConsentObtained { get; set; }

        /// <summary>
        /// Error message, present only if the API returns an error.
        /// </summary>
        /// <value>Error message, present only if the API returns an error.</value>
        [DataMember(Name = "Error", EmitDefaultValue = false)]
        public string Error { get; set; }

        /// <summary>
        /// The results from the Smart Template creation.
        /// </summary>
        /// <value>The results from the Smart Template creation.</value>
        [DataMember(Name = "Results", EmitDefaultValue = false)]
        public List<string> Results { get; set; }

        /// <summary>
        /// Gets or Sets Bundles
        /// </summary>
        [DataMember(Name = "Bundles", EmitDefaultValue = false)]
        public List<SparksBundle> Bundles { get; set; }

        /// <summary>
        /// The number of remaining premium credits that are accessible to this user today (UTC)
        /// </summary>
        /// <value>The number of remaining premium credits that are accessible to this user today (UTC)</value>
        [DataMember(Name = "RemainingCredits", EmitDefaultValue = false)]
        public int? RemainingCredits { get; set; }

        /// <summary>
        /// The number of premium credits used today already (UTC)
        /// </summary>
        /// <value>The number of premium credits used today already (UTC)</value>
        [DataMember(Name = "CreditsUsedToday", EmitDefaultValue = false)]
        public int? CreditsUsedToday { get; set; }

        /// <summary>
        /// The maximum number of premium credits that are accessible to this user every day (UTC)
        /// </summary>
        /// <value>The maximum number of premium credits that are accessible to this user every day (UTC)</value>
        [DataMember(Name = "MaxDailyPremiumCredits", EmitDefaultValue = false)]
        public int? MaxDailyPremiumCredits { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("SmartTemplateResponse");
          sb.Append(" { ");
          if (PrintMembers(sb))
          {
            sb.Append(" ");
          }
          sb.Append("}");
          return sb.ToString();
        }

        /// <summary>
        /// Appends the members of the object to the builder
        /// </summary>
        /// <returns>True if members were appended</returns>
        protected virtual bool PrintMembers(StringBuilder builder)
        {
          System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
    builder.Append("AnalysisStatus = ").Append(AnalysisStatus);
          builder.Append(", ");
          builder.Append("ConsentObtained = ").Append(ConsentObtained);
          builder.Append(", ");
          builder.Append("Error = ").Append(Error);
          builder.Append(", ");
          builder.Append("Results = ").Append(Results);
          builder.Append(", ");
          builder.Append("Bundles = ").Append(Bundles);
          builder.Append(", ");
          builder.Append("RemainingCredits = ").Append(RemainingCredits);
          builder.Append(", ");
          builder.Append("CreditsUsedToday = ").Append(CreditsUsedToday);
          builder.Append(", ");
          builder.Append("MaxDailyPremiumCredits = ").Append(MaxDailyPremiumCredits);
          
          return true;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                var hashCode = EqualityComparer<Type>.Default.GetHashCode(this.EqualityContract);
                hashCode = (hashCode * -1521134295) + this.AnalysisStatus.GetHashCode();
                hashCode = (hashCode * -1521134295) + this.ConsentObtained.GetHashCode();
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Error);
                hashCode = (hashCode * -1521134295) + EqualityComparer<List<string>>.Default.GetHashCode(this.Results);
                hashCode = (hashCode * -1521134295) + EqualityComparer<List<SparksBundle>>.Default.GetHashCode(this.Bundles);
                hashCode = (hashCode * -1521134295) + this.RemainingCredits.GetHashCode();
                hashCode = (hashCode * -1521134295) + this.CreditsUsedToday.GetHashCode();
                hashCode = (hashCode * -1521134295) + this.MaxDailyPremiumCredits.GetHashCode();
                return hashCode;
            }
        }

        #region Operators
        #pragma warning disable 1591

        public virtual bool Equals(SmartTemplateResponse other)
        {
            if (object.ReferenceEquals(this, other)) return true;
            return other != null && 
            this.EqualityContract == other.EqualityContract &&
                (
                    this.AnalysisStatus == other.AnalysisStatus ||
                    this.AnalysisStatus != null &&
                    other.AnalysisStatus != null &&
                    this.AnalysisStatus.Equals(other.AnalysisStatus)
                ) && 
                (
                    this.ConsentObtained == other.ConsentObtained ||
                    this.ConsentObtained != null &&
                    other.ConsentObtained != null &&
                    this.ConsentObtained.Equals(other.ConsentObtained)
                ) && 
                (
                    this.Error == other.Error ||
                    this.Error != null &&
                    other.Error != null &&
                    this.Error.Equals(other.Error)
                ) && 
                (
                    this.Results == other.Results
                ) && 
                (
                    this.Bundles == other.Bundles
                ) && 
                (
                    this.RemainingCredits == other.RemainingCredits ||
                    this.RemainingCredits != null &&
                    other.RemainingCredits != null &&
                    this.RemainingCredits.Equals(other.RemainingCredits)
                ) && 
                (
                    this.CreditsUsedToday == other.CreditsUsedToday ||
                    this.CreditsUsedToday != null &&
                    other.CreditsUsedToday != null &&
                    this.CreditsUsedToday.Equals(other.CreditsUsedToday)
                ) && 
                (
                    this.MaxDailyPremiumCredits == other.MaxDailyPremiumCredits ||
                    this.MaxDailyPremiumCredits != null &&
                    other.MaxDailyPremiumCredits != null &&
                    this.MaxDailyPremiumCredits.Equals(other.MaxDailyPremiumCredits)
                );
        }

        #pragma warning restore 1591

        #endregion Operators

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartTemplateResponse" /> class.
        /// </summary>
        /// <param name="original">Instance of SmartTemplateResponse to be cloned..</param>
        protected SmartTemplateResponse(SmartTemplateResponse original)
        {
            this.AnalysisStatus = original.AnalysisStatus;
            this.ConsentObtained = original.ConsentObtained;
            this.Error = original.Error;
            this.Results = original.Results;
            this.Bundles = original.Bundles;
            this.RemainingCredits = original.RemainingCredits;
            this.CreditsUsedToday = original.CreditsUsedToday;
            this.MaxDailyPremiumCredits = original.MaxDailyPremiumCredits;
        }
    }
}
