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
    /// Model for SimpleStyleGuides
    /// </summary>
    [DataContract]
    public record  SimpleStyleGuideModel :  IEquatable<SimpleStyleGuideModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleStyleGuideModel" /> class.
        /// </summary>
        /// <param name="Templates">Templates.</param>
        /// <param name="Categories">Categories.</param>
        /// <param name="SubCategories">SubCategories.</param>
        /// <param name="Config">Category config mapping by template ID.</param>
        /// <param name="CanEdit">If true, the style guide can be edited. Otherwise, it is read only.Deprecated: Use UserSettings.CanEdit instead..</param>
        /// <param name="IsTeamStyleGuide">If true, the style guide is a team style guide. Otherwise, it is a user-level style guide. Deprecated: Use UserSettings.IsTeamStyleGuide instead..</param>
        public SimpleStyleGuideModel(List<GuidesConfig> Templates = default, List<GuidesConfigCategory> Categories = default, List<GuidesConfigSubCategory> SubCategories = default, Dictionary<string, SimpleStyleGuideConfig> Config = default, bool? CanEdit = default, bool? IsTeamStyleGuide = default)
        {
            this.Templates = Templates;
            this.Categories = Categories;
            this.SubCategories = SubCategories;
            this.Config = Config;
            this.CanEdit = CanEdit;
            this.IsTeamStyleGuide = IsTeamStyleGuide;
        }
        
        /// <summary>
        /// Templates
        /// </summary>
        [DataMember(Name = "Templates", EmitDefaultValue = false)]
        public List<GuidesConfig> Templates { get; set; }

        /// <summary>
        /// Categories
        /// </summary>
        [DataMember(Name = "Categories", EmitDefaultValue = false)]
        public List<GuidesConfigCategory> Categories { get; set; }

        /// <summary>
        /// SubCategories
        /// </summary>
        [DataMember(Name = "SubCategories", EmitDefaultValue = false)]
        public List<GuidesConfigSubCategory> SubCategories { get; set; }

        /// <summary>
        /// Category config mapping by template ID
        /// </summary>
        /// <value>Category config mapping by template ID</value>
        [DataMember(Name = "Config", EmitDefaultValue = false)]
        public Dictionary<string, SimpleStyleGuideConfig> Config { get; set; }

        /// <summary>
        /// If true, the style guide can be edited. Otherwise, it is read only.Deprecated: Use UserSettings.CanEdit instead.
        /// </summary>
        /// <value>If true, the style guide can be edited. Otherwise, it is read only.Deprecated: Use UserSettings.CanEdit instead.</value>
        [DataMember(Name = "CanEdit", EmitDefaultValue = false)]
        public bool? CanEdit { get; set; }

        /// <summary>
        /// If true, the style guide is a team style guide. Otherwise, it is a user-level style guide. Deprecated: Use UserSettings.IsTeamStyleGuide instead.
        /// </summary>
        /// <value>If true, the style guide is a team style guide. Otherwise, it is a user-level style guide. Deprecated: Use UserSettings.IsTeamStyleGuide instead.</value>
        [DataMember(Name = "IsTeamStyleGuide", EmitDefaultValue = false)]
        public bool? IsTeamStyleGuide { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("SimpleStyleGuideModel");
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
    builder.Append("Templates = ").Append(Templates);
          builder.Append(", ");
          builder.Append("Categories = ").Append(Categories);
          builder.Append(", ");
          builder.Append("SubCategories = ").Append(SubCategories);
          builder.Append(", ");
          builder.Append("Config = ").Append(Config);
          builder.Append(", ");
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
                hashCode = (hashCode * -1521134295) + EqualityComparer<List<GuidesConfig>>.Default.GetHashCode(this.Templates);
                hashCode = (hashCode * -1521134295) + EqualityComparer<List<GuidesConfigCategory>>.Default.GetHashCode(this.Categories);
                hashCode = (hashCode * -1521134295) + EqualityComparer<List<GuidesConfigSubCategory>>.Default.GetHashCode(this.SubCategories);
                hashCode = (hashCode * -1521134295) + EqualityComparer<Dictionary<string, SimpleStyleGuideConfig>>.Default.GetHashCode(this.Config);
                hashCode = (hashCode * -1521134295) + this.CanEdit.GetHashCode();
                hashCode = (hashCode * -1521134295) + this.IsTeamStyleGuide.GetHashCode();
                return hashCode;
            }
        }

        #region Operators
        #pragma warning disable 1591

        public virtual bool Equals(SimpleStyleGuideModel other)
        {
            if (object.ReferenceEquals(this, other)) return true;
            return other != null && 
            this.EqualityContract == other.EqualityContract &&
                (
                    this.Templates == other.Templates
                ) && 
                (
                    this.Categories == other.Categories
                ) && 
                (
                    this.SubCategories == other.SubCategories
                ) && 
                (
                    this.Config == other.Config
                ) && 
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
        /// Initializes a new instance of the <see cref="SimpleStyleGuideModel" /> class.
        /// </summary>
        /// <param name="original">Instance of SimpleStyleGuideModel to be cloned..</param>
        protected SimpleStyleGuideModel(SimpleStyleGuideModel original)
        {
            this.Templates = original.Templates;
            this.Categories = original.Categories;
            this.SubCategories = original.SubCategories;
            this.Config = original.Config;
            this.CanEdit = original.CanEdit;
            this.IsTeamStyleGuide = original.IsTeamStyleGuide;
        }
    }
}
