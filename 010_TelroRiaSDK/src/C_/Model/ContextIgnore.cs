using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using RestSharp.Deserializers;

namespace TelroRia.SDK.Model {
  /// <summary>
  /// Contains a hash value to be ignored.
  /// </summary>
  [DataContract]
  public record ContextIgnore {
    /// <summary>
    /// Gets or Sets Hash
    /// </summary>
    [DataMember(Name="Hash", EmitDefaultValue=false)]
    public long? Hash { get; set; }

    [JsonConstructorAttribute]
    protected ContextIgnore() { }
    /// <summary>
    /// Initializes a new instance of the <see cref="ContextIgnore" /> class.
    /// </summary>
    /// <param name="Hash">Hash (required).</param>
    public ContextIgnore(long? Hash = default) {
      // to ensure "Hash" is required (not null)
      if (Hash == null) {
        throw new InvalidDataException("Hash is a required property for ContextIgnore and cannot be null");
      }
      else {
        this.Hash = Hash;
      }
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString() {
      var sb = new StringBuilder();
      sb.Append("ContextIgnore");
      sb.Append(" { ");
      if (PrintMembers(sb)) {
      sb.Append(' ');
      }
      sb.Append('}');
      return sb.ToString();
    }

    /// <summary>Provides a method for debugger display or related purposes.</summary>
    /// <param name="builder">The builder.</param>
    /// <returns><c>true</c>, if print members was successful; <c>false</c> otherwise.</returns>
    protected virtual bool PrintMembers(StringBuilder builder) {
      System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
      builder.Append("Hash = ").Append(Hash);
      return true;
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// The hash code.
    public override int GetHashCode() {
      unchecked {
        int hashCode = this.GetType().GetHashCode();
        hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(Hash);
        return hashCode;
      }
    }

    /// <summary>
    /// Returns true if ContextIgnore instances are equal
    /// </summary>
    /// <param name="other">Instance of ContextIgnore to be compared</param>
    /// <returns>Boolean</returns>
    public virtual bool Equals(ContextIgnore other) {
      if (ReferenceEquals(null, other)) {
        return false;
      }
      if (ReferenceEquals(this, other)) {
        return true;
      }
      return 
        EqualityContract == other.EqualityContract &&
        EqualityComparer<long?>.Default.Equals(Hash, other.Hash);
    }
  }

}
