using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using System.Text;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// Data for the consistency dashboard tab.
    /// </summary>
    [DataContract]
    public record  DashboardConsistencyStats : IEquatable<DashboardConsistencyStats>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardConsistencyStats" /> class.
        /// </summary>
        /// <param name="CapitalizationErrors">CapitalizationErrors.</param>
        /// <param name="HyphenationErrors">HyphenationErrors.</param>
        /// <param name="SpellingErrors">SpellingErrors.</param>
        /// <param name="Usages">Usages.</param>
        public DashboardConsistencyStats(int? CapitalizationErrors = default(int?), int? HyphenationErrors = default(int?), int? SpellingErrors = default(int?), DashboardTable Usages = default(DashboardTable))
        {
            this.CapitalizationErrors = CapitalizationErrors;
            this.HyphenationErrors = HyphenationErrors;
            this.SpellingErrors = SpellingErrors;
            this.Usages = Usages;
        }

        /// <summary>
        /// Gets or Sets CapitalizationErrors
        /// </summary>
        [DataMember(Name="CapitalizationErrors", EmitDefaultValue=false)]
        public int? CapitalizationErrors { get; set; }

        /// <summary>
        /// Gets or Sets HyphenationErrors
        /// </summary>
        [DataMember(Name="HyphenationErrors", EmitDefaultValue=false)]
        public int? HyphenationErrors { get; set; }

        /// <summary>
        /// Gets or Sets SpellingErrors
        /// </summary>
        [DataMember(Name="SpellingErrors", EmitDefaultValue=false)]
        public int? SpellingErrors { get; set; }

        /// <summary>
        /// Gets or Sets Usages
        /// </summary>
        [DataMember(Name="Usages", EmitDefaultValue=false)]
        public DashboardTable Usages { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DashboardConsistencyStats {\n");
            sb.Append("  CapitalizationErrors: ").Append(CapitalizationErrors).Append("\n");
            sb.Append("  HyphenationErrors: ").Append(HyphenationErrors).Append("\n");
            sb.Append("  SpellingErrors: ").Append(SpellingErrors).Append("\n");
            sb.Append("  Usages: ").Append(Usages).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        protected virtual bool PrintMembers(StringBuilder builder)
        {
          RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("CapitalizationErrors = ");
            builder.Append(CapitalizationErrors.ToString());
            builder.Append(", HyphenationErrors = ");
            builder.Append(HyphenationErrors.ToString());
            builder.Append(", SpellingErrors = ");
            builder.Append(SpellingErrors.ToString());
            builder.Append(", Usages = ");
            builder.Append((object)Usages);
          return true;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public  override int GetHashCode()
            {
                unchecked // Overflow is fine, just wrap
                {
                    var hashCode = EqualityContract.GetHashCode();
                    hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(CapitalizationErrors);
                    hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(HyphenationErrors);
                    hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(SpellingErrors);
                    hashCode = hashCode * -1521134295 + EqualityComparer<DashboardTable>.Default.GetHashCode(Usages);
                    return hashCode;
                }
            }

        /// <summary>
        /// Returns true if DashboardConsistencyStats instances are equal
        /// </summary>
        /// <param name="other">Instance of DashboardConsistencyStats to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(DashboardConsistencyStats other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return 
                (object)other != null &&
                EqualityContract == other.EqualityContract &&
                EqualityComparer<int?>.Default.Equals(CapitalizationErrors, other.CapitalizationErrors) &&
                EqualityComparer<int?>.Default.Equals(HyphenationErrors, other.HyphenationErrors) &&
                EqualityComparer<int?>.Default.Equals(SpellingErrors, other.SpellingErrors) &&
                EqualityComparer<DashboardTable>.Default.Equals(Usages, other.Usages);
        }
        protected DashboardConsistencyStats(DashboardConsistencyStats original)
        {
            CapitalizationErrors = original.CapitalizationErrors;
            HyphenationErrors = original.HyphenationErrors;
            SpellingErrors = original.SpellingErrors;
            Usages = original.Usages;
        }

    }

}
