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
  /// Object containing authentication details
  /// </summary>
  [DataContract]
  public record AuthResponse {
    /// <summary>
    /// Gets or Sets UserDetails
    /// </summary>
    [DataMember(Name="UserDetails", EmitDefaultValue=false)]
    public AppUserDetails UserDetails { get; set; }

    /// <summary>
    /// Gets or Sets Source
    /// </summary>
    [DataMember(Name="Source", EmitDefaultValue=false)]
    public string Source { get; set; }

    /// <summary>
    /// Gets or Sets SessionId
    /// </summary>
    [DataMember(Name="SessionId", EmitDefaultValue=false)]
    public long? SessionId { get; set; }

    /// <summary>
    /// Gets or Sets SessionName
    /// </summary>
    [DataMember(Name="SessionName", EmitDefaultValue=false)]
    public string SessionName { get; set; }

    /// <summary>
    /// Gets or Sets Email
    /// </summary>
    [DataMember(Name="Email", EmitDefaultValue=false)]
    public string Email { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="AuthResponse" /> class.
    /// </summary>
    /// <param name="UserDetails">UserDetails.</param>
    /// <param name="Source">Source.</param>
    /// <param name="SessionId">SessionId.</param>
    /// <param name="SessionName">SessionName.</param>
    /// <param name="Email">Email.</param>
    public AuthResponse(AppUserDetails UserDetails = default, string Source = default, long? SessionId = default, string SessionName = default, string Email = default) {
      this.UserDetails = UserDetails;

      this.Source = Source;

      this.SessionId = SessionId;

      this.SessionName = SessionName;

      this.Email = Email;
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString() {
      var sb = new StringBuilder();
      sb.Append("AuthResponse");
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
      builder.Append("UserDetails = ").Append(UserDetails);
      builder.Append(", Source = ").Append(Source);
      builder.Append(", SessionId = ").Append(SessionId);
      builder.Append(", SessionName = ").Append(SessionName);
      builder.Append(", Email = ").Append(Email);
      return true;
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// The hash code.
    public override int GetHashCode() {
      unchecked {
        int hashCode = this.GetType().GetHashCode();
        hashCode = (hashCode * -1521134295) + EqualityComparer<AppUserDetails>.Default.GetHashCode(UserDetails);
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Source);
        hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(SessionId);
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(SessionName);
        hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Email);
        return hashCode;
      }
    }

    /// <summary>
    /// Returns true if AuthResponse instances are equal
    /// </summary>
    /// <param name="other">Instance of AuthResponse to be compared</param>
    /// <returns>Boolean</returns>
    public virtual bool Equals(AuthResponse other) {
      if (ReferenceEquals(null, other)) {
        return false;
      }
      if (ReferenceEquals(this, other)) {
        return true;
      }
      return 
        EqualityContract == other.EqualityContract &&
        EqualityComparer<AppUserDetails>.Default.Equals(UserDetails, other.UserDetails) &&
        EqualityComparer<string>.Default.Equals(Source, other.Source) &&
        EqualityComparer<long?>.Default.Equals(SessionId, other.SessionId) &&
        EqualityComparer<string>.Default.Equals(SessionName, other.SessionName) &&
        EqualityComparer<string>.Default.Equals(Email, other.Email);
    }
  }

}
