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
    /// PartType of a SimpleStyleGuideDescriptionPart object in the GuideDescription field.
    /// </summary>
    [DataContract]
    public record  SimpleStyleGuideDescriptionPart :  IEquatable<SimpleStyleGuideDescriptionPart>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleStyleGuideDescriptionPart" /> class.
        /// </summary>
        /// <param name="DefaultValue">The default value of a guide input field..</param>
        /// <param name="FieldName">The name of a guide input field..</param>
        /// <param name="PartType">The type of the part.</param>
        public SimpleStyleGuideDescriptionPart(string DefaultValue = default, string FieldName = default, string PartType = default)
        {
            this.DefaultValue = DefaultValue;
            this.FieldName = FieldName;
            this.PartType = PartType;
        }
        
        /// <summary>
        /// Gets or Sets DefaultValue
        /// </summary>
        [DataMember(Name = "DefaultValue", EmitDefaultValue = false)]
        public string DefaultValue { get; set; }

        /// <summary>
        /// Gets or Sets FieldName
        /// </summary>
        [DataMember(Name = "FieldName", EmitDefaultValue = false)]
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or Sets PartType
        /// </summary>
        [DataMember(Name = "PartType", EmitDefaultValue = false)]
        public string PartType { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("SimpleStyleGuideDescriptionPart");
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
    builder.Append("DefaultValue = ").Append(DefaultValue);
          builder.Append(", ");
          builder.Append("FieldName = ").Append(FieldName);
          builder.Append(", ");
          builder.Append("PartType = ").Append(PartType);
          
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
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.DefaultValue);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.FieldName);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.PartType);
                return hashCode;
            }
        }

        #region Operators
        #pragma warning disable 1591

        public virtual bool Equals(SimpleStyleGuideDescriptionPart other)
        {
            if (object.ReferenceEquals(this, other)) return true;
            return other != null && 
            this.EqualityContract == other.EqualityContract &&
                (
                    this.DefaultValue == other.DefaultValue ||
                    this.DefaultValue != null &&
                    other.DefaultValue != null &&
                    this.DefaultValue.Equals(other.DefaultValue)
                ) && 
                (
                    this.FieldName == other.FieldName ||
                    this.FieldName != null &&
                    other.FieldName != null &&
                    this.FieldName.Equals(other.FieldName)
                ) && 
                (
                    this.PartType == other.PartType ||
                    this.PartType != null &&
                    other.PartType != null &&
                    this.PartType.Equals(other.PartType)
                );
        }

        #pragma warning restore 1591

        #endregion Operators

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleStyleGuideDescriptionPart" /> class.
        /// </summary>
        /// <param name="original">Instance of SimpleStyleGuideDescriptionPart to be cloned..</param>
        protected SimpleStyleGuideDescriptionPart(SimpleStyleGuideDescriptionPart original)
        {
            this.DefaultValue = original.DefaultValue;
            this.FieldName = original.FieldName;
            this.PartType = original.PartType;
        }
    }
}
