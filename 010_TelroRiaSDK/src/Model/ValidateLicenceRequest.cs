using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TelroRia.SDK.Model
{ 
    /// <summary>
    /// Defines ValidateLicenceRequest
    /// </summary>
    [DataContract]
    public partial record ValidateLicenceRequest : IEquatable<ValidateLicenceRequest>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateLicenceRequest" /> class.
        /// </summary>
        /// <param name="LicenseCode">LicenseCode.</param>
        /// <param name="Fingerprint">Fingerprint.</param>
        /// <param name="Source">Source.</param>
        /// <param name="SessionId">SessionId.</param>
        /// <param name="SessionName">SessionName.</param>
        /// <param name="Email">Email.</param>
        public ValidateLicenceRequest(string LicenseCode = default(string), string Fingerprint = default(string), string Source = default(string), long? SessionId = default(long?), string SessionName = default(string), string Email = default(string))
        {
            this.LicenseCode = LicenseCode;
            this.Fingerprint = Fingerprint;
            this.Source = Source;
            this.SessionId = SessionId;
            this.SessionName = SessionName;
            this.Email = Email;
        }
        
        /// <summary>
        /// Gets or Sets LicenseCode
        /// </summary>
        [DataMember(Name="LicenseCode", EmitDefaultValue=false)]
        public string LicenseCode { get; set; }

        /// <summary>
        /// Gets or Sets Fingerprint
        /// </summary>
        [DataMember(Name="Fingerprint", EmitDefaultValue=false)]
        public string Fingerprint { get; set; }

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
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("ValidateLicenceRequest");
          sb.Append(" { ");
          if (PrintMembers(sb)) {
            sb.Append(' ');
          }
          sb.Append('}');
          return sb.ToString();
        }

        /// <summary>
        /// Appends the string presentation of the members of the object.
        /// </summary>
        /// <param name="builder">The string builder to append to.</param>
        /// <returns>True, if the members were appended with trailing separator. False, otherwise.</returns>
        protected virtual bool PrintMembers(StringBuilder builder) {
          RuntimeHelpers.EnsureSufficientExecutionStack();
          builder.Append("LicenseCode = ").Append(this.LicenseCode).Append(", ");
          builder.Append("Fingerprint = ").Append(this.Fingerprint).Append(", ");
          builder.Append("Source = ").Append(this.Source).Append(", ");
          builder.Append("SessionId = ").Append(this.SessionId).Append(", ");
          builder.Append("SessionName = ").Append(this.SessionName).Append(", ");
          builder.Append("Email = ").Append(this.Email);
          return true;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = EqualityComparer<Type>.Default.GetHashCode(EqualityContract);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.LicenseCode);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Fingerprint);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Source);
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(this.SessionId);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.SessionName);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(this.Email);
                return hashCode;
            }
        }

        /// <summary>
        /// Returns true if ValidateLicenceRequest instances are equal
        /// </summary>
        /// <param name="other">Instance of ValidateLicenceRequest to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(ValidateLicenceRequest other)
        {
            return ReferenceEquals(this, other) || (
                other != null &&
                (this.EqualityContract == other.EqualityContract) &&
                (
                    this.LicenseCode == other.LicenseCode ||
                    
                    EqualityComparer<string>.Default.Equals(this.LicenseCode, other.LicenseCode)
                ) && 
                (
                    this.Fingerprint == other.Fingerprint ||
                    
                    EqualityComparer<string>.Default.Equals(this.Fingerprint, other.Fingerprint)
                ) && 
                (
                    this.Source == other.Source ||
                    
                    EqualityComparer<string>.Default.Equals(this.Source, other.Source)
                ) && 
                (
                    this.SessionId == other.SessionId ||
                    
                    EqualityComparer<long?>.Default.Equals(this.SessionId, other.SessionId)
                ) && 
                (
                    this.SessionName == other.SessionName ||
                    
                    EqualityComparer<string>.Default.Equals(this.SessionName, other.SessionName)
                ) && 
                (
                    this.Email == other.Email ||
                    
                    EqualityComparer<string>.Default.Equals(this.Email, other.Email)
                ));
        }
    }

}
