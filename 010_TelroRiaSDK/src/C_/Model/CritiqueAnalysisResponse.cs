using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using RestSharp.Deserializers;

namespace TelroRia.SDK.Model {
  /// <summary>
  /// Model for Critique response
  /// </summary>
  [DataContract]
  public record CritiqueAnalysisResponse {
    /// <summary>
    /// Gets or Sets Html
    /// </summary>
    [DataMember(Name="Html", EmitDefaultValue=false)]
    public string Html { get; set; }

    /// <summary>
    /// Gets or Sets TOC
    /// </summary>
    [DataMember(Name="TOC", EmitDefaultValue=false)]
    public string TOC { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="CritiqueAnalysisResponse" /> class.
    /// </summary>
    /// <param name="Html">Html.</param>
    /// <param name="TOC">TOC.</param>
    public CritiqueAnalysisResponse(string Html = default, string TOC = default) {
      this.Html = Html;
      this.TOC = TOC;
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString() {
      var sb = new StringBuilder();
      sb.Append("CritiqueAnalysisResponse");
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
      builder.Append("Html = ").Append(Html);
      builder.Append(", TOC = ").Append(TOC);
      return true;
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// The hash code.
    public override int GetHashCode() {
      unchecked {
        int hashCode = this.GetType().GetHashCode();
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Html);
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(TOC);
        return hashCode;
      }
    }

    /// <summary>
    /// Returns true if CritiqueAnalysisResponse instances are equal
    /// </summary>
    /// <param name="other">Instance of CritiqueAnalysisResponse to be compared</param>
    /// <returns>Boolean</returns>
    public virtual bool Equals(CritiqueAnalysisResponse other) {
      if (ReferenceEquals(null, other)) {
        return false;
      }
      if (ReferenceEquals(this, other)) {
        return true;
      }
      return 
        EqualityContract == other.EqualityContract &&
        EqualityComparer<string>.Default.Equals(Html, other.Html) &&
        EqualityComparer<string>.Default.Equals(TOC, other.TOC);
    }
  }

}
