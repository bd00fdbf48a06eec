/*
 * Holds seven optional values for a guide entry: an id, a category id, a subcategory id, a
 * description made of SimpleStyleGuideDescriptionPart items, example strings, a hint and an
 * on-by-default flag. Every member is serialized under its own name, and null members are left
 * out. ToString, Equals, GetHashCode and the copy constructor each walk all seven backing fields
 * in the same declared order. A field added here therefore needs adding to all four of them and to
 * the constructor.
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
    public record GuidesConfig : IEquatable<GuidesConfig>
    { 
        private string CategoryIdField;
        private List<SimpleStyleGuideDescriptionPart> DescriptionField;
        private List<string> ExamplesField;
        private string HintField;
        private string IdField;
        private bool? OnByDefaultField;
        private string SubCategoryIdField;

        /// <summary>
        /// Every parameter defaults to null, so new GuidesConfig() yields an instance with all
        /// members unset. Values are stored through the property setters.
        /// </summary>
        public GuidesConfig(string CategoryId = default, List<SimpleStyleGuideDescriptionPart> Description = default, List<string> Examples = default, string Hint = default, string Id = default, bool? OnByDefault = default, string SubCategoryId = default)
        {
            this.CategoryId = CategoryId;
            this.Description = Description;
            this.Examples = Examples;
            this.Hint = Hint;
            this.Id = Id;
            this.OnByDefault = OnByDefault;
            this.SubCategoryId = SubCategoryId;
        }
        
        [DataMember(Name="CategoryId", EmitDefaultValue=false)]
        public string CategoryId { get { return CategoryIdField; } set { CategoryIdField = value; } }

        [DataMember(Name="Description", EmitDefaultValue=false)]
        public List<SimpleStyleGuideDescriptionPart> Description { get { return DescriptionField; } set { DescriptionField = value; } }

        [DataMember(Name="Examples", EmitDefaultValue=false)]
        public List<string> Examples { get { return ExamplesField; } set { ExamplesField = value; } }

        [DataMember(Name="Hint", EmitDefaultValue=false)]
        public string Hint { get { return HintField; } set { HintField = value; } }

        [DataMember(Name="Id", EmitDefaultValue=false)]
        public string Id { get { return IdField; } set { IdField = value; } }

        /// <summary>
        /// With EmitDefaultValue false, only null is skipped here. An explicit false is still
        /// written, because the default of bool? is null.
        /// </summary>
        [DataMember(Name="OnByDefault", EmitDefaultValue=false)]
        public bool? OnByDefault { get { return OnByDefaultField; } set { OnByDefaultField = value; } }

        [DataMember(Name="SubCategoryId", EmitDefaultValue=false)]
        public string SubCategoryId { get { return SubCategoryIdField; } set { SubCategoryIdField = value; } }

        public override string ToString()  
        {
          var sb = new StringBuilder();
          sb.Append("GuidesConfig");
          sb.Append(" { ");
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
            // Description and Examples are lists, so these appends print the list type name rather
            // than the items, or nothing when the list is null.
            builder.Append(Description);
      builder.Append(", ");
            builder.Append("Examples = ");
            builder.Append(Examples);
      builder.Append(", ");
            builder.Append("Hint = ");
            builder.Append(Hint);
      builder.Append(", ");
            builder.Append("Id = ");
            builder.Append(Id);
      builder.Append(", ");
            builder.Append("OnByDefault = ");
            // Nullable<bool>.ToString gives "True", "False", or an empty string when unset, so an
            // unset flag prints as "OnByDefault = " followed by nothing.
            builder.Append(OnByDefault.ToString());
      builder.Append(", ");
            builder.Append("SubCategoryId = ");
            builder.Append(SubCategoryId);
            return true;
        }

        public override int GetHashCode() { 
          // Runs seven rounds of multiply-and-add over the fields in declaration order, seeded
          // with the type's hash. The two lists contribute reference-based hashes, while the
          // strings and the flag contribute value hashes. Equal text therefore hashes alike even
          // in distinct string instances.
          return ((((((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(CategoryIdField)) * -1521134295 + EqualityComparer<List<SimpleStyleGuideDescriptionPart>>.Default.GetHashCode(DescriptionField)) * -1521134295 + EqualityComparer<List<string>>.Default.GetHashCode(ExamplesField)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(HintField)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IdField)) * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(OnByDefaultField)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SubCategoryIdField);
        }

        public virtual bool Equals(GuidesConfig other) {
          // Checks the runtime type first, then stops at the first mismatch. Strings compare by
          // value, the two lists compare by reference, and null equals only null.
          return ((object)this == (object)other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(CategoryIdField, other.CategoryIdField) && EqualityComparer<List<SimpleStyleGuideDescriptionPart>>.Default.Equals(DescriptionField, other.DescriptionField) && EqualityComparer<List<string>>.Default.Equals(ExamplesField, other.ExamplesField) && EqualityComparer<string>.Default.Equals(HintField, other.HintField) && EqualityComparer<string>.Default.Equals(IdField, other.IdField) && EqualityComparer<bool?>.Default.Equals(OnByDefaultField, other.OnByDefaultField) && EqualityComparer<string>.Default.Equals(SubCategoryIdField, other.SubCategoryIdField)));
        }
        
        /// <summary>
        /// Backs with-expressions. The strings and the flag carry over as they are, while
        /// Description and Examples remain the same list objects in both records.
        /// </summary>
        protected GuidesConfig(GuidesConfig original)
        {
            CategoryIdField = original.CategoryIdField;
            DescriptionField = original.DescriptionField;
            ExamplesField = original.ExamplesField;
            HintField = original.HintField;
            IdField = original.IdField;
            OnByDefaultField = original.OnByDefaultField;
            SubCategoryIdField = original.SubCategoryIdField;
        }
    }
}
