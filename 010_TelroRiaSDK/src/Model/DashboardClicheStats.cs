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
    /// Data for the cliches dashboard.
    /// </summary>
    [DataContract]
    public record  DashboardClicheStats : IEquatable<DashboardClicheStats>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardClicheStats" /> class.
        /// </summary>
        /// <param name="Cliches">Cliches.</param>
        /// <param name="NumCliches">NumCliches.</param>
        /// <param name="NumRedundancies">NumRedundancies.</param>
        /// <param name="Redundancies">Redundancies.</param>
        public DashboardClicheStats(DashboardTable Cliches = default(DashboardTable), int? NumCliches = default(int?), int? NumRedundancies = default(int?), DashboardTable Redundancies = default(DashboardTable))
        {
            this.Cliches = Cliches;
            this.NumCliches = NumCliches;
            this.NumRedundancies = NumRedundancies;
            this.Redundancies = Redundancies;
        }

        /// <summary>
        /// Gets or Sets Cliches
        /// </summary>
        [DataMember(Name="Cliches", EmitDefaultValue=false)]
        public DashboardTable Cliches { get; set; }

        /// <summary>
        /// Gets or Sets NumCliches
        /// </summary>
        [DataMember(Name="NumCliches", EmitDefaultValue=false)]
        public int? NumCliches { get; set; }

        /// <summary>
        /// Gets or Sets NumRedundancies
        /// </summary>
        [DataMember(Name="NumRedundancies", EmitDefaultValue=false)]
        public int? NumRedundancies { get; set; }

        /// <summary>
        /// Gets or Sets Redundancies
        /// </summary>
        [DataMember(Name="Redundancies", EmitDefaultValue=false)]
        public DashboardTable Redundancies { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
          var sb = new StringBuilder();
          sb.Append("DashboardClicheStats");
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
            builder.Append("Cliches = ");
            builder.Append((object)Cliches);
            builder.Append(", NumCliches = ");
            builder.Append(NumCliches.ToString());
            builder.Append(", NumRedundancies = ");
            builder.Append(NumRedundancies.ToString());
            builder.Append(", Redundancies = ");
            builder.Append((object)Redundancies);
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
                    hashCode = hashCode * -1521134295 + EqualityComparer<DashboardTable>.Default.GetHashCode(Cliches);
                    hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(NumCliches);
                    hashCode = hashCode * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(NumRedundancies);
                    hashCode = hashCode * -1521134295 + EqualityComparer<DashboardTable>.Default.GetHashCode(Redundancies);
                    return hashCode;
                }
            }

        /// <summary>
        /// Returns true if DashboardClicheStats instances are equal
        /// </summary>
        /// <param name="other">Instance of DashboardClicheStats to be compared</param>
        /// <returns>Boolean</returns>
        public virtual bool Equals(DashboardClicheStats other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return 
                (object)other != null &&
                EqualityContract == other.EqualityContract &&
                EqualityComparer<DashboardTable>.Default.Equals(Cliches, other.Cliches) &&
                EqualityComparer<int?>.Default.Equals(NumCliches, other.NumCliches) &&
                EqualityComparer<int?>.Default.Equals(NumRedundancies, other.NumRedundancies) &&
                EqualityComparer<DashboardTable>.Default.Equals(Redundancies, other.Redundancies);
        }
        protected DashboardClicheStats(DashboardClicheStats original)
        {
            Cliches = original.Cliches;
            NumCliches = original.NumCliches;
            NumRedundancies = original.NumRedundancies;
            Redundancies = original.Redundancies;
        }

    }

}
