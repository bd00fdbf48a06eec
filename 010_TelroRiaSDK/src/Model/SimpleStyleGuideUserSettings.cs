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
    /// Additional settings for the user if a style guide id is set.
    /// </summary>
    [DataContract]
    public record  SimpleStyleGuideUserSettings :  IEquatable<SimpleStyleGuideUserSettings>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleStyleGuideUserSettings" /> class.
        /// </summary>
        /// <param name="CanEdit">If true, the style guide can be edited. Otherwise, it is read only..</param>
        /// <param name="IsTeamStyleGuide">If true, the style guide is a team style guide. Otherwise, it is a user-level style guide..</param>
        public SimpleStyleGuideUserSettings(bool? CanEdit = default, bool? IsTeamStyleGuide = default)
        {
            this.CanEdit = CanEdit;
            this.IsTeamStyleGuide = IsTeamStyleGuide;
        }
        
        /// <summary>
        /// If true, the style guide can be edited. Otherwise, it is read only.
        /// </summary>
        /// <value>If true, the style guide can be edited. Otherwise, it is read only.</value>
        [DataMember(Name = "CanEdit", EmitDefaultValue = false)]
        public bool? CanEdit { get; set; }

        /// <summary>
        /// If true, the style guide is a team style guide. Otherwise, it is a user-level style guide.
        /// </summary>
        /// <value>If true, the style guide is a team style guide. Otherwise, it is a user-level style guide.</value>
        [DataMember(Name = "IsTeamStyleGuide", EmitDefaultValue = false)]
        public bool? IsTeamStyleGuide { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("SimpleStyleGuideUserSettings");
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
    builder.Append("CanEdit = ").Append(CanEdit);
          builder.Append(", ");
          builder.Append("IsTeamStyleGuide = ").Append(IsTeamStyleGuide);
          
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
                hashCode = (hashCode * -1521134295) + this.CanEdit.GetHashCode();
                hashCode = (hashCode * -1521134295) + this.IsTeamStyleGuide.GetHashCode();
                return hashCode;
            }
        }

        #region Operators
        #pragma warning disable 1591

        public virtual bool Equals(SimpleStyleGuideUserSettings other)
        {
            if (object.ReferenceEquals(this, other)) return true;
            return other != null && 
            this.EqualityContract == other.EqualityContract &&
                (
                    this.CanEdit == other.CanEdit ||
                    this.CanEdit != null &&
                    other.CanEdit != null &&
                    this.CanEdit.Equals(other.CanEdit)
                ) && 
                (
                    this.IsTeamStyleGuide == other.IsTeamStyleGuide ||
                    this.IsTeamStyleGuide != null &&
                    other.IsTeamStyleGuide != null &&
                    this.IsTeamStyleGuide.Equals(other.IsTeamStyleGuide)
                );
        }

        #pragma warning restore 1591

        #endregion Operators

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleStyleGuideUserSettings" /> class.
        /// </summary>
        /// <param name="original">Instance of SimpleStyleGuideUserSettings to be cloned..</param>
        protected SimpleStyleGuideUserSettings(SimpleStyleGuideUserSettings original)
        {
            this.CanEdit = original.CanEdit;
            this.IsTeamStyleGuide = original.IsTeamStyleGuide;
        }
    }
}
