/*
 * Holds text statistics as two lists of ExternalTextStat entries: a flat list under ForDocument,
 * and a nested list of lists under ByParagraph. The constructor and the properties write the same
 * two backing fields. ToString, Equals, GetHashCode and the copy constructor read those fields
 * directly. Equality and hashing use the runtime type plus the list references, not the list
 * contents, so two instances built from separate but identical lists are unequal.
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
    public record ExternalTextStats : IEquatable<ExternalTextStats>
    { 
        private List<ExternalTextStat> ForDocumentField;
        private List<System.Collections.Generic.List<ExternalTextStat>> ByParagraphField;

        public ExternalTextStats(List<ExternalTextStat> ForDocument = default, List<System.Collections.Generic.List<ExternalTextStat>> ByParagraph = default)
        {
            this.ForDocument = ForDocument;
            this.ByParagraph = ByParagraph;
        }
        
        [DataMember(Name="ForDocument", EmitDefaultValue=false)]
        public List<ExternalTextStat> ForDocument { get { return ForDocumentField; } set { ForDocumentField = value; } }

        [DataMember(Name="ByParagraph", EmitDefaultValue=false)]
        public List<System.Collections.Generic.List<ExternalTextStat>> ByParagraph { get { return ByParagraphField; } set { ByParagraphField = value; } }

        public override string ToString()  
        {
          var sb = new StringBuilder();
          sb.Append("ExternalTextStats");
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
            builder.Append("ForDocument = ");
            // Appending a List goes through object.ToString, which prints the list's type name
            // rather than its items, and a null list appends nothing; the same holds for
            // ByParagraph below.
            builder.Append(ForDocument);
      builder.Append(", ");
            builder.Append("ByParagraph = ");
            builder.Append(ByParagraph);
            return true;
        }

        public override int GetHashCode() { 
          // Folds hashes left to right: it starts from the type's hash, then for each field
          // multiplies the running value by the constant and adds that field's hash. A null list
          // adds 0, and a non-null list adds its reference-based hash.
          return (EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<List<ExternalTextStat>>.Default.GetHashCode(ForDocumentField)) * -1521134295 + EqualityComparer<List<System.Collections.Generic.List<ExternalTextStat>>>.Default.GetHashCode(ByParagraphField);
        }

        public virtual bool Equals(ExternalTextStats other) {
          return ((object)this == (object)other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<List<ExternalTextStat>>.Default.Equals(ForDocumentField, other.ForDocumentField) && EqualityComparer<List<System.Collections.Generic.List<ExternalTextStat>>>.Default.Equals(ByParagraphField, other.ByParagraphField)));
        }
        
        /// <summary>
        /// Backs with-expressions. It copies the two list references, so a copy and its original
        /// share the same lists, and items added through one show up in the other.
        /// </summary>
        protected ExternalTextStats(ExternalTextStats original)
        {
            ForDocumentField = original.ForDocumentField;
            ByParagraphField = original.ByParagraphField;
        }
    }
}
