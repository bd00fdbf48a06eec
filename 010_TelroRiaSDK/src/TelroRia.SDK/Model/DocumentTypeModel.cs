#pragma warning disable 1591

namespace TelroRia.SDK.Model
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.ComponentModel.DataAnnotations;
using SwaggerDateConverter = TelroRia.SDK.Client.SwaggerDateConverter;
    
    [DataContract]
        public record DocumentTypeModel : IEquatable<DocumentTypeModel>
    { 
        /// <summary>
        /// Gets or Sets Style
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum StyleEnum
        {
            /// <summary>
            /// Enum NotSet for NotSet
            /// </summary>
            [EnumMember(Value = "NotSet")]
            NotSet = 0,
            /// <summary>
            /// Enum General for General
            /// </summary>
            [EnumMember(Value = "General")]
            General = 1,
            /// <summary>
            /// Enum Academic for Academic
            /// </summary>
            [EnumMember(Value = "Academic")]
            Academic = 2,
            /// <summary>
            /// Enum Business for Business
            /// </summary>
            [EnumMember(Value = "Business")]
            Business = 3,
            /// <summary>
            /// Enum Technical for Technical
            /// </summary>
            [EnumMember(Value = "Technical")]
            Technical = 4,
            /// <summary>
            /// Enum Creative for Creative
            /// </summary>
            [EnumMember(Value = "Creative")]
            Creative = 5,
            /// <summary>
            /// Enum Casual for Casual
            /// </summary>
            [EnumMember(Value = "Casual")]
            Casual = 6,
            /// <summary>
            /// Enum Web for Web
            /// </summary>
            [EnumMember(Value = "Web")]
            Web = 7,
            /// <summary>
            /// Enum Script for Script
            /// </summary>
            [EnumMember(Value = "Script")]
            Script = 8        }
        
        /// <summary>
        /// Gets or Sets Style
        /// </summary>
        [DataMember(Name="Style", EmitDefaultValue=false)]
        public StyleEnum? Style { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentTypeModel" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="DisplayName">DisplayName.</param>
        /// <param name="CategoryDisplayName">CategoryDisplayName.</param>
        /// <param name="TeamId">TeamId.</param>
        /// <param name="Style">Style.</param>
        public DocumentTypeModel(long? Id = default(long?), string DisplayName = default(string), string CategoryDisplayName = default(string), long? TeamId = default(long?), StyleEnum? Style = default(StyleEnum?))
        {
            this.Id = Id;
            this.DisplayName = DisplayName;
            this.CategoryDisplayName = CategoryDisplayName;
            this.TeamId = TeamId;
            this.Style = Style;
        }
        
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or Sets DisplayName
        /// </summary>
        [DataMember(Name="DisplayName", EmitDefaultValue=false)]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or Sets CategoryDisplayName
        /// </summary>
        [DataMember(Name="CategoryDisplayName", EmitDefaultValue=false)]
        public string CategoryDisplayName { get; set; }

        /// <summary>
        /// Gets or Sets TeamId
        /// </summary>
        [DataMember(Name="TeamId", EmitDefaultValue=false)]
        public long? TeamId { get; set; }

        /// <summary>
        /// Gets or Sets StyleString
        /// </summary>
        [DataMember(Name="StyleString", EmitDefaultValue=false)]
        public string StyleString { get; private set; }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("DocumentTypeModel");
          sb.Append(" { ");
          if (PrintMembers(sb)) {
            sb.Append(' ');
          }
          sb.Append('}');
          return sb.ToString();
        }

        protected virtual bool PrintMembers(StringBuilder builder) {
          builder.Append("Style = ");
          builder.Append(this.Style);
          builder.Append(", Id = ");
          builder.Append(this.Id);
          builder.Append(", DisplayName = ");
          builder.Append(this.DisplayName);
          builder.Append(", CategoryDisplayName = ");
          builder.Append(this.CategoryDisplayName);
          builder.Append(", TeamId = ");
          builder.Append(this.TeamId);
          builder.Append(", StyleString = ");
          builder.Append(this.StyleString);
          return true;
        }

        /// <summary>
        /// Returns the hash code for this object
        /// </summary>
        /// <returns>A hash code for this object</returns>
        public override int GetHashCode()
        {
          unchecked // Overflow is fine, just wrap
          {
              int hashCode = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
              hashCode = hashCode * -1521134295 + EqualityComparer<StyleEnum?>.Default.GetHashCode(this.Style);
              hashCode = hashCode * -1521134295 + EqualityComparer<long?>.Default.GetHashCode(this.Id);
              hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.DisplayName);
              hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.CategoryDisplayName);
              hashCode = hashCode * -1521134295 + EqualityComparer<long?>.Default.GetHashCode(this.TeamId);
            unchecked // Overflow is fine, just wrap
            {
              hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.StyleString);
            }
            return hashCode;
          }
        }

        /// <summary>
        /// Returns true if DocumentTypeModel instances are equal
        /// </summary>
        /// <param name="other">Instance of DocumentTypeModel to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(DocumentTypeModel other)
        {
          if (ReferenceEquals(this, other)) return true;
          if (ReferenceEquals(null, other)) return false;

          return 
            EqualityContract == other.EqualityContract &&

                EqualityComparer<StyleEnum?>.Default.Equals(this.Style, other.Style) &&
                EqualityComparer<long?>.Default.Equals(this.Id, other.Id) &&
                EqualityComparer<string>.Default.Equals(this.DisplayName, other.DisplayName) &&
                EqualityComparer<string>.Default.Equals(this.CategoryDisplayName, other.CategoryDisplayName) &&
                EqualityComparer<long?>.Default.Equals(this.TeamId, other.TeamId) &&
                EqualityComparer<string>.Default.Equals(this.StyleString, other.StyleString);
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="original">the object to copy</param>
        protected DocumentTypeModel(DocumentTypeModel original)
        {
            this.Style = original.Style;
            this.Id = original.Id;
            this.DisplayName = original.DisplayName;
            this.CategoryDisplayName = original.CategoryDisplayName;
            this.TeamId = original.TeamId;
            this.StyleString = original.StyleString;
        }

        protected virtual Type EqualityContract { get { return typeof(DocumentTypeModel); } }
    }
}
#pragma warning restore 1591
