using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using System.Text;
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// Entries for clarity tab.
    /// </summary>
    [DataContract]
    public record  DashboardCount : IEquatable<DashboardCount>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardCount" /> class.
        /// </summary>
        /// <param name="Count">Count.</param>
        /// <param name="Name">Name.</param>
        public DashboardCount(int? Count = default(int?), string Name = default(string))
        {
            this.Count = Count;
            this.Name = Name;
        }

        /// <summary>
        /// Gets or Sets Count
        /// </summary>
        [DataMember(Name="Count", EmitDefaultValue=false)]
        public int? Count { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="Name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("DashboardCount");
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
          RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Count = ");
            builder.Append(Count.ToString());
            builder.Append(", Name = ");
            builder.Append((object)Name);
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
                    var hashCode = EqualityContract.GetHashCode();
                    hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(Count);
                    hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name);
                    return hashCode;
                }
            }

        /// <summary>
        /// Returns true if DashboardCount instances are equal
        /// </summary>
        /// <param name="other">Instance of DashboardCount to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(DashboardCount other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return 
                (object)other != null &&
                EqualityContract == other.EqualityContract &&
                EqualityComparer<int?>.Default.Equals(Count, other.Count) &&
                EqualityComparer<string>.Default.Equals(Name, other.Name);
        }
        protected DashboardCount(DashboardCount original)
        {
            Count = original.Count;
            Name = original.Name;
        }

    }

}
