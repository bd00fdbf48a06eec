using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using OpenAPIDateConverter = TelroRia.SDK.Client.OpenAPIDateConverter;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// TeamUserGroupDto
    /// </summary>
    [DataContract(Name = "TeamUserGroupDto")]
    public record TeamUserGroupDto 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TeamUserGroupDto" /> class.
        /// </summary>
        /// <param name="PositionName">PositionName.</param>
        /// <param name="Auths">Auths.</param>
        public TeamUserGroupDto(string PositionName = default(string), string Auths = default(string))
        {
            this.PositionName = PositionName;
            this.Auths = Auths;
        }

        /// <summary>
        /// Gets or Sets PositionName
        /// </summary>
        [DataMember(Name = "PositionName", EmitDefaultValue = false)]
        public string PositionName { get; set; }

        /// <summary>
        /// Gets or Sets Auths
        /// </summary>
        [DataMember(Name = "Auths", EmitDefaultValue = false)]
        public string Auths { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("TeamUserGroupDto");
            sb.Append(" { ");
            if (PrintMembers(sb)) {
                sb.Append(' ');
            }
            sb.Append('}');
            return sb.ToString();
        }
        protected virtual bool PrintMembers(StringBuilder builder) {
            builder.Append($"PositionName = {this.PositionName}, Auths = {this.Auths}");
            return true;
        }

        /// <summary>
        /// Get the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = EqualityContract.GetHashCode();
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(PositionName);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Auths);
                return hashCode;
            }
        }

        public virtual bool Equals(TeamUserGroupDto other)
        {
            return (object)this == (object)other || (other is not null && this.EqualityContract == other.EqualityContract && EqualityComparer<string>.Default.Equals(this.PositionName, other.PositionName) && EqualityComparer<string>.Default.Equals(this.Auths, other.Auths));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TeamUserGroupDto" /> class
        /// with parameters copied from the provided record instance.
        /// </summary>
        /// <param name="original">The instance to copy parameters from</param>
        /// <remarks>This is used by record 'with' expressions</remarks>
        protected TeamUserGroupDto(TeamUserGroupDto original)
        {
            this.PositionName = original.PositionName;
            this.Auths = original.Auths;
        }
    }
}
