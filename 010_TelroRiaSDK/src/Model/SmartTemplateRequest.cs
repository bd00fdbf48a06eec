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
    /// Request to analyze text using a Smart Template
    /// </summary>
    [DataContract]
    public record  SmartTemplateRequest :  IEquatable<SmartTemplateRequest>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartTemplateRequest" /> class.
        /// </summary>
        /// <param name="TemplateName">TemplateName (required).</param>
        /// <param name="Context">Context.</param>
        /// <param name="ConsentObtained">True if consent to analysis has already been obtained (this is now deprecated).</param>
        public SmartTemplateRequest(string TemplateName = default, Dictionary<string, string> Context = default, bool? ConsentObtained = default)
        {
            this.TemplateName = TemplateName;
            this.Context = Context;
            this.ConsentObtained = ConsentObtained;
        }
        
        /// <summary>
        /// Gets or Sets TemplateName
        /// </summary>
        [DataMember(Name = "TemplateName", EmitDefaultValue = false)]
        public string TemplateName { get; set; }

        /// <summary>
        /// Gets or Sets Context
        /// </summary>
        [DataMember(Name = "Context", EmitDefaultValue = false)]
        public Dictionary<string, string> Context { get; set; }

        /// <summary>
        /// True if consent to analysis has already been obtained (this is now deprecated)
        /// </summary>
        /// <value>True if consent to analysis has already been obtained (this is now deprecated)</value>
        [DataMember(Name = "ConsentObtained", EmitDefaultValue = false)]
        public bool? ConsentObtained { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("SmartTemplateRequest");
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
    builder.Append("TemplateName = ").Append(TemplateName);
          builder.Append(", ");
          builder.Append("Context = ").Append(Context);
          builder.Append(", ");
          builder.Append("ConsentObtained = ").Append(ConsentObtained);
          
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
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.TemplateName);
                hashCode = (hashCode * -1521134295) + EqualityComparer<Dictionary<string, string>>.Default.GetHashCode(this.Context);
                hashCode = (hashCode * -1521134295) + this.ConsentObtained.GetHashCode();
                return hashCode;
            }
        }

        #region Operators
        #pragma warning disable 1591

        public virtual bool Equals(SmartTemplateRequest other)
        {
            if (object.ReferenceEquals(this, other)) return true;
            return other != null && 
            this.EqualityContract == other.EqualityContract &&
                (
                    this.TemplateName == other.TemplateName ||
                    this.TemplateName != null &&
                    other.TemplateName != null &&
                    this.TemplateName.Equals(other.TemplateName)
                ) && 
                (
                    this.Context == other.Context
                ) && 
                (
                    this.ConsentObtained == other.ConsentObtained ||
                    this.ConsentObtained != null &&
                    other.ConsentObtained != null &&
                    this.ConsentObtained.Equals(other.ConsentObtained)
                );
        }

        #pragma warning restore 1591

        #endregion Operators

        /// <summary>
        /// Initializes a new instance of the <see cref="SmartTemplateRequest" /> class.
        /// </summary>
        /// <param name="original">Instance of SmartTemplateRequest to be cloned..</param>
        protected SmartTemplateRequest(SmartTemplateRequest original)
        {
            this.TemplateName = original.TemplateName;
            this.Context = original.Context;
            this.ConsentObtained = original.ConsentObtained;
        }
    }
}
