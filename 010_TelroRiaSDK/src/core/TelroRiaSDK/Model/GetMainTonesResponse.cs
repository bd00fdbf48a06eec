/*
 * Carries a list of ToneStat entries under the serialized key MainTones. Text output, equality,
 * hashing and copying are all built on that one backing field.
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
    public record GetMainTonesResponse : IEquatable<GetMainTonesResponse>
    { 
        private List<ToneStat> MainTonesField;

        public GetMainTonesResponse(List<ToneStat> MainTones = default)
        {
            // Assigns through the property. The default leaves MainTones null, and the data member
            // then omits it on serialization.
            this.MainTones = MainTones;
        }
        
        [DataMember(Name="MainTones", EmitDefaultValue=false)]
        public List<ToneStat> MainTones { get { return MainTonesField; } set { MainTonesField = value; } }

        public override string ToString()  
        {
          var sb = new StringBuilder();
          sb.Append("GetMainTonesResponse");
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
          // Throws InsufficientExecutionStackException when the stack is nearly exhausted, so
          // printing deeply nested records fails with that exception instead of overflowing the
          // stack.
          System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("MainTones = ");
            builder.Append(MainTones);
            return true;
        }

        public override int GetHashCode() { 
          // Computes the type hash times the constant, plus the list's hash. A null list adds 0,
          // so two null-list responses of the same type hash alike.
          return EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<List<ToneStat>>.Default.GetHashCode(MainTonesField);
        }

        public virtual bool Equals(GetMainTonesResponse other) {
          return ((object)this == (object)other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<List<ToneStat>>.Default.Equals(MainTonesField, other.MainTonesField)));
        }
        
        protected GetMainTonesResponse(GetMainTonesResponse original)
        {
            MainTonesField = original.MainTonesField;
        }
    }
}
