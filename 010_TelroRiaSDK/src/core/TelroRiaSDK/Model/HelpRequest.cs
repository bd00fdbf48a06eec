/*
 * Bundles a rule id, a text, a suggestions string and an optional Html flag into a record. Its
 * members serialize under their own names and are dropped when null. The constructor sets them
 * through the properties. ToString, Equals, GetHashCode and the copy constructor then read the
 * four backing fields directly, in the same order.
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
    public record HelpRequest : IEquatable<HelpRequest>
    { 
        private string RuleIdField;
        private string TextField;
        private string SuggestionsField;
        private bool? HtmlField;

        public HelpRequest(string RuleId = default, string Text = default, string Suggestions = default, bool? Html = default)
        {
            this.RuleId = RuleId;
            this.Text = Text;
            // Suggestions is a single string, not a list, so it takes part in equality and hashing
            // by value.
            this.Suggestions = Suggestions;
            this.Html = Html;
        }

        [DataMember(Name="RuleId", EmitDefaultValue=false)]
        public string RuleId { get { return RuleIdField; } set { RuleIdField = value; } }

        [DataMember(Name="Text", EmitDefaultValue=false)]
        public string Text { get { return TextField; } set { TextField = value; } }

        [DataMember(Name="Suggestions", EmitDefaultValue=false)]
        public string Suggestions { get { return SuggestionsField; } set { SuggestionsField = value; } }

        /// <summary>
        /// Only null is omitted on serialization. An explicit false is still written, because the
        /// default of bool? is null.
        /// </summary>
        [DataMember(Name="Html", EmitDefaultValue=false)]
        public bool? Html { get { return HtmlField; } set { HtmlField = value; } }

        public override string ToString()  
        {
          var sb = new StringBuilder();
          sb.Append("HelpRequest");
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
            builder.Append("RuleId = ");
            builder.Append(RuleId);
      builder.Append(", ");
            builder.Append("Text = ");
            builder.Append(Text);
      builder.Append(", ");
            builder.Append("Suggestions = ");
            builder.Append(Suggestions);
      builder.Append(", ");
            builder.Append("Html = ");
            // An unset flag prints as an empty string, so a default request renders as
            // "HelpRequest { RuleId = , Text = , Suggestions = , Html =  }".
            builder.Append(Html.ToString());
            return true;
        }

        public override int GetHashCode() { 
          return (((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(RuleIdField)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(TextField)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(SuggestionsField)) * -1521134295 + EqualityComparer<bool?>.Default.GetHashCode(HtmlField);
        }

        public virtual bool Equals(HelpRequest other) {
          // Checks the runtime type first, so a record derived from HelpRequest never equals a
          // plain HelpRequest, even with matching fields. It then compares the three strings by
          // ordinal value and the flag by value, with null equal only to null.
          return ((object)this == (object)other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(RuleIdField, other.RuleIdField) && EqualityComparer<string>.Default.Equals(TextField, other.TextField) && EqualityComparer<string>.Default.Equals(SuggestionsField, other.SuggestionsField) && EqualityComparer<bool?>.Default.Equals(HtmlField, other.HtmlField)));
        }
        
        /// <summary>
        /// Copies all four fields for with-expressions. Every field is a string or a nullable bool,
        /// so the copy shares no mutable state with the original.
        /// </summary>
        protected HelpRequest(HelpRequest original)
        {
            RuleIdField = original.RuleIdField;
            TextField = original.TextField;
            SuggestionsField = original.SuggestionsField;
            HtmlField = original.HtmlField;
        }
    }
}
