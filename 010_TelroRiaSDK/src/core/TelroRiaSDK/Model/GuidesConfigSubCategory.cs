/*
 * Holds three optional strings as a serializable record: an id, a category id and a description.
 * Because every member is a string, equality and hashing are fully value-based. Two instances of
 * the same type with equal text in all three fields are equal and hash alike.
 */
namespace TelroRia.SDK.Model
{
    using System;
    using System.Text;
    using System.Collections.Generic;
    using RestSharp;
    using RestSharpMethod = RestSharp.Method;
    using Newtonsoft.Json;
    using System.Runtime.Serialization;
    
    [DataContract]
    public record GuidesConfigSubCategory : IEquatable<GuidesConfigSubCategory>
    { 
        private string CategoryIdField;
        private string DescriptionField;
        private string IdField;

        /// <summary>
        /// All three values default to null and are set through the properties. Omitted arguments
        /// therefore stay unset and are left out when serialized.
        /// </summary>
        public GuidesConfigSubCategory(string CategoryId = default, string Description = default, string Id = default)
        {
            this.CategoryId = CategoryId;
            this.Description = Description;
            this.Id = Id;
        }
        
        [DataMember(Name="CategoryId", EmitDefaultValue=false)]
        public string CategoryId { get { return CategoryIdField; } set { CategoryIdField = value; } }

        [DataMember(Name="Description", EmitDefaultValue=false)]
        public string Description { get { return DescriptionField; } set { DescriptionField = value; } }

        [DataMember(Name="Id", EmitDefaultValue=false)]
        public string Id { get { return IdField; } set { IdField = value; } }

        public override string ToString()  
        {
          var sb = new StringBuilder();
          sb.Append("GuidesConfigSubCategory");
          sb.Append(" { ");
          // PrintMembers returns true here, so a space is added before the closing brace, as in
          // "GuidesConfigSubCategory { CategoryId = a, Description = b, Id = c }".
          if (PrintMembers(sb))
          {
            sb.Append(' ');
          }
          sb.Append('}');
          return sb.ToString();
        }

        protected virtual bool PrintMembers(StringBuilder builder) 
        {
          System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("CategoryId = ");
            builder.Append(CategoryId);
      builder.Append(", ");
            builder.Append("Description = ");
            builder.Append(Description);
      builder.Append(", ");
            builder.Append("Id = ");
            builder.Append(Id);
            return true;
        }

        public override int GetHashCode() { 
          // Seeds with the type hash, then for CategoryId, Description and Id in turn multiplies
          // by the constant and adds the string's hash. A null string adds 0.
          return ((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(CategoryIdField)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(DescriptionField)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IdField);
        }

        public virtual bool Equals(GuidesConfigSubCategory other) {
          return ((object)this == (object)other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(CategoryIdField, other.CategoryIdField) && EqualityComparer<string>.Default.Equals(DescriptionField, other.DescriptionField) && EqualityComparer<string>.Default.Equals(IdField, other.IdField)));
        }
        
        /// <summary>
        /// Used by with-expressions. Since all three fields are immutable strings, changing a
        /// property on the copy never affects the original.
        /// </summary>
        protected GuidesConfigSubCategory(GuidesConfigSubCategory original)
        {
            CategoryIdField = original.CategoryIdField;
            DescriptionField = original.DescriptionField;
            IdField = original.IdField;
        }
    }
}
