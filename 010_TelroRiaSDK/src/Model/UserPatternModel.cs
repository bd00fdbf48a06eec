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
    /// Defines UserPatternModel
    /// </summary>
    [DataContract]
    public partial record UserPatternModel : IEquatable<UserPatternModel>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="UserPatternModel" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="UserId">UserId.</param>
        /// <param name="Pattern">Pattern.</param>
        /// <param name="AdviceMessage">AdviceMessage.</param>
        /// <param name="PatternCategoryId">PatternCategoryId.</param>
        public UserPatternModel(long? Id = default(long?), long? UserId = default(long?), string Pattern = default(string), string AdviceMessage = default(string), long? PatternCategoryId = default(long?))
        {
            this.Id = Id;
            this.UserId = UserId;
            this.Pattern = Pattern;
            this.AdviceMessage = AdviceMessage;
            this.PatternCategoryId = PatternCategoryId;
        }
        
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or Sets UserId
        /// </summary>
        [DataMember(Name="UserId", EmitDefaultValue=false)]
        public long? UserId { get; set; }

        /// <summary>
        /// Gets or Sets Pattern
        /// </summary>
        [DataMember(Name="Pattern", EmitDefaultValue=false)]
        public string Pattern { get; set; }

        /// <summary>
        /// Gets or Sets AdviceMessage
        /// </summary>
        [DataMember(Name="AdviceMessage", EmitDefaultValue=false)]
        public string AdviceMessage { get; set; }

        /// <summary>
        /// Gets or Sets PatternCategoryId
        /// </summary>
        [DataMember(Name="PatternCategoryId", EmitDefaultValue=false)]
        public long? PatternCategoryId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("UserPatternModel");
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
          builder.Append("UserId = ").Append(this.UserId).Append(", ");
          builder.Append("Pattern = ").Append(this.Pattern).Append(", ");
          builder.Append("AdviceMessage = ").Append(this.AdviceMessage).Append(", ");
          builder.Append("PatternCategoryId = ").Append(this.PatternCategoryId);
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
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(this.UserId);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Pattern);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.AdviceMessage);
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(this.PatternCategoryId);
                return hashCode;
            }
        }

        /// <summary>
        /// Returns true if UserPatternModel instances are equal
        /// </summary>
        /// <param name="other">Instance of UserPatternModel to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(UserPatternModel other)
        {
            return ReferenceEquals(this, other) || (
                other != null &&
                (this.EqualityContract == other.EqualityContract) &&
                (
                    this.Id == other.Id ||
                    
                    EqualityComparer<long?>.Default.Equals(this.Id, other.Id)
                ) && 
                (
                    this.UserId == other.UserId ||
                    
                    EqualityComparer<long?>.Default.Equals(this.UserId, other.UserId)
                ) && 
                (
                    this.Pattern == other.Pattern ||
                    
                    EqualityComparer<string>.Default.Equals(this.Pattern, other.Pattern)
                ) && 
                (
                    this.AdviceMessage == other.AdviceMessage ||
                    
                    EqualityComparer<string>.Default.Equals(this.AdviceMessage, other.AdviceMessage)
                ) && 
                (
                    this.PatternCategoryId == other.PatternCategoryId ||
                    
                    EqualityComparer<long?>.Default.Equals(this.PatternCategoryId, other.PatternCategoryId)
                ));
        }
    }

}
