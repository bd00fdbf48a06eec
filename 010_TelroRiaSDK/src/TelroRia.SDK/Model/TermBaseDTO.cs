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
    /// TermBaseDTO
    /// </summary>
    [DataContract(Name = "TermBaseDTO")]
    public record TermBaseDTO 
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TermBaseDTO" /> class.
        /// </summary>
        /// <param name="Id">Id.</param>
        /// <param name="Name">Name.</param>
        /// <param name="TeamId">TeamId.</param>
        /// <param name="UserId">UserId.</param>
        public TermBaseDTO(long? Id = default(long?), string Name = default(string), long? TeamId = default(long?), long? UserId = default(long?))
        {
            this.Id = Id;
            this.Name = Name;
            this.TeamId = TeamId;
            this.UserId = UserId;
        }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "Id", EmitDefaultValue = false)]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "Name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets TeamId
        /// </summary>
        [DataMember(Name = "TeamId", EmitDefaultValue = false)]
        public long? TeamId { get; set; }

        /// <summary>
        /// Gets or Sets UserId
        /// </summary>
        [DataMember(Name = "UserId", EmitDefaultValue = false)]
        public long? UserId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("TermBaseDTO");
            sb.Append(" { ");
            if (PrintMembers(sb)) {
                sb.Append(' ');
            }
            sb.Append('}');
            return sb.ToString();
        }
        protected virtual bool PrintMembers(StringBuilder builder) {
            builder.Append($"Id = {this.Id}, Name = {this.Name}, TeamId = {this.TeamId}, UserId = {this.UserId}");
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
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(Id);
                hashCode = (hashCode * -1521134295) + EqualityComparer<string>.Default.GetHashCode(Name);
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(TeamId);
                hashCode = (hashCode * -1521134295) + EqualityComparer<long?>.Default.GetHashCode(UserId);
                return hashCode;
            }
        }

        public virtual bool Equals(TermBaseDTO other)
        {
            return (object)this == (object)other || (other is not null && this.EqualityContract == other.EqualityContract && EqualityComparer<long?>.Default.Equals(this.Id, other.Id) && EqualityComparer<string>.Default.Equals(this.Name, other.Name) && EqualityComparer<long?>.Default.Equals(this.TeamId, other.TeamId) && EqualityComparer<long?>.Default.Equals(this.UserId, other.UserId));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TermBaseDTO" /> class
        /// with parameters copied from the provided record instance.
        /// </summary>
        /// <param name="original">The instance to copy parameters from</param>
        /// <remarks>This is used by record 'with' expressions</remarks>
        protected TermBaseDTO(TermBaseDTO original)
        {
            this.Id = original.Id;
            this.Name = original.Name;
            this.TeamId = original.TeamId;
            this.UserId = original.UserId;
        }
    }
}
