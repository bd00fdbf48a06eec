using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TelroRia.SDK.Model
{ 
    /// <summary>
    /// Defines UserOverusedWordModel
    /// </summary>
    [DataContract]
    public partial record UserOverusedWordModel : IEquatable<UserOverusedWordModel>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="UserOverusedWordModel" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Words">Words.</param>
        /// <param name="UserId">UserId.</param>
        /// <param name="OccurrencesPer1000Override">OccurrencesPer1000Override.</param>
        public UserOverusedWordModel(long? Id = default(long?), string Words = default(string), long? UserId = default(long?), double? OccurrencesPer1000Override = default(double?))
        {
            this.Id = Id;
            this.Words = Words;
            this.UserId = UserId;
            this.OccurrencesPer1000Override = OccurrencesPer1000Override;
        }
        
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or Sets Words
        /// </summary>
        [DataMember(Name="Words", EmitDefaultValue=false)]
        public string Words { get; set; }

        /// <summary>
        /// Gets or Sets UserId
        /// </summary>
        [DataMember(Name="UserId", EmitDefaultValue=false)]
        public long? UserId { get; set; }

        /// <summary>
        /// Gets or Sets OccurrencesPer1000Override
        /// </summary>
        [DataMember(Name="OccurrencesPer1000Override", EmitDefaultValue=false)]
        public double? OccurrencesPer1000Override { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("UserOverusedWordModel");
          sb.Append(" { ");
          if (PrintMembers(sb)) {
            sb.Append(' ');
          }
          sb.Append('}');
          return sb.ToString();
        }

        /// <summary>
        /// Appends the string presentation of the members of the object.
        /// </summary>
        /// <param name="builder">The string builder to append to.</param>
        /// <returns>True, if the members were appended with trailing separator. False, otherwise.</returns>
        protected virtual bool PrintMembers(StringBuilder builder) {
          RuntimeHelpers.EnsureSufficientExecutionStack();
          builder.Append("Id = ").Append(this.Id).Append(", ");
          builder.Append("Words = ").Append(this.Words).Append(", ");
          builder.Append("UserId = ").Append(this.UserId).Append(", ");
          builder.Append("OccurrencesPer1000Override = ").Append(this.OccurrencesPer1000Override);
          return true;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(this.Id);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Words);
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(this.UserId);
                hashCode = (hashCode * -1521134295) + EqualityComparer<double?>.Default.GetHashCode(this.OccurrencesPer1000Override);
                return hashCode;
            }
        }

        /// <summary>
        /// Returns true if UserOverusedWordModel instances are equal
        /// </summary>
        /// <param name="other">Instance of UserOverusedWordModel to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(UserOverusedWordModel other)
        {
            return ReferenceEquals(this, other) || (
                other != null &&
                (this.EqualityContract == other.EqualityContract) &&
                (
                    this.Id == other.Id ||
                    
                    EqualityComparer<long?>.Default.Equals(this.Id, other.Id)
                ) && 
                (
                    this.Words == other.Words ||
                    
                    EqualityComparer<string>.Default.Equals(this.Words, other.Words)
                ) && 
                (
                    this.UserId == other.UserId ||
                    
                    EqualityComparer<long?>.Default.Equals(this.UserId, other.UserId)
                ) && 
                (
                    this.OccurrencesPer1000Override == other.OccurrencesPer1000Override ||
                    
                    EqualityComparer<double?>.Default.Equals(this.OccurrencesPer1000Override, other.OccurrencesPer1000Override)
                ));
        }
    }

}
