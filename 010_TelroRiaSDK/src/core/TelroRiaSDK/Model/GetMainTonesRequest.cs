/*
 * Wraps a list of ParagraphStats as the single serialized member ParagraphsStats. Text output,
 * equality, hashing and copying all work on that one backing field.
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
    public record GetMainTonesRequest : IEquatable<GetMainTonesRequest>
    { 
        private List<ParagraphStats> ParagraphsStatsField;

        public GetMainTonesRequest(List<ParagraphStats> ParagraphsStats = default)
        {
            this.ParagraphsStats = ParagraphsStats;
        }
        
        /// <summary>
        /// Name fixes the serialized key, and because EmitDefaultValue is false, a null list is
        /// left out of the output rather than written as null.
        /// </summary>
        [DataMember(Name="ParagraphsStats", EmitDefaultValue=false)]
        public List<ParagraphStats> ParagraphsStats { get { return ParagraphsStatsField; } set { ParagraphsStatsField = value; } }

        public override string ToString()  
        {
          var sb = new StringBuilder();
          sb.Append("GetMainTonesRequest");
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
            builder.Append("ParagraphsStats = ");
            // A null list appends nothing, giving "GetMainTonesRequest { ParagraphsStats =  }". A
            // non-null list prints its type name rather than its items.
            builder.Append(ParagraphsStats);
            return true;
        }

        public override int GetHashCode() { 
          return EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<List<ParagraphStats>>.Default.GetHashCode(ParagraphsStatsField);
        }

        public virtual bool Equals(GetMainTonesRequest other) {
          // True for the same instance, or for another instance of exactly this runtime type that
          // holds the same list reference. Two requests with separate lists of equal items compare
          // unequal.
          return ((object)this == (object)other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<List<ParagraphStats>>.Default.Equals(ParagraphsStatsField, other.ParagraphsStatsField)));
        }
        
        protected GetMainTonesRequest(GetMainTonesRequest original)
        {
            ParagraphsStatsField = original.ParagraphsStatsField;
        }
    }
}
