/*
 * Carries pacing results as a list of nullable flags and a percentage, both optional and
 * serialized through data contracts. Its equality, hashing, text form and copying each cover the
 * two properties in the same order.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TelroRia.SDK.Model
{
    /// <summary>
    /// List entries are bool?, so a serialized list may hold true, false or null items. A
    /// PercentageSlow of 0.0 is still written, and only null is omitted.
    /// </summary>
    [DataContract]
    public record DashboardPacingStats : IEquatable<DashboardPacingStats>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardPacingStats" /> class.
        /// </summary>
        /// <param name="Pacing">Pacing.</param>
        /// <param name="PercentageSlow">PercentageSlow.</param>
        public DashboardPacingStats(List<bool?> Pacing = null, double? PercentageSlow = default)
        {
            this.Pacing = Pacing;
            this.PercentageSlow = PercentageSlow;
        }

        /// <summary>
        /// Gets or Sets Pacing
        /// </summary>
        [DataMember(Name = "Pacing", EmitDefaultValue = false)]
        public List<bool?> Pacing { get; set; }

        /// <summary>
        /// Gets or Sets PercentageSlow
        /// </summary>
        [DataMember(Name = "PercentageSlow", EmitDefaultValue = false)]
        public double? PercentageSlow { get; set; }
        /// <inheritdoc />
        protected virtual Type EqualityContract => typeof(DashboardPacingStats);

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("DashboardPacingStats");
            sb.Append(" { ");
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <inheritdoc />
        protected virtual bool PrintMembers(StringBuilder builder)
        {
            RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Pacing = ");
            // Appends the list's type name, not its flag values.
            builder.Append(Pacing);
            builder.Append(", PercentageSlow = ");
            builder.Append(PercentageSlow);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // With Pacing and PercentageSlow both null, both property terms are 0, and the result
            // is the type hash multiplied by -1521134295 twice.
            return ((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<List<bool?>>.Default.GetHashCode(Pacing)) * -1521134295 + EqualityComparer<double?>.Default.GetHashCode(PercentageSlow));
        }

        /// <inheritdoc />
        public virtual bool Equals(DashboardPacingStats other)
        {
            // Pacing matches only when both sides refer to the same list or both are null.
            // PercentageSlow uses double equality, under which two NaN values count as equal.
            return (object)this == other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<List<bool?>>.Default.Equals(Pacing, other.Pacing) && EqualityComparer<double?>.Default.Equals(PercentageSlow, other.PercentageSlow));
        }
        /// <inheritdoc />
        protected DashboardPacingStats(DashboardPacingStats original)
        {
            // This is a shallow copy: the new record shares the Pacing list with the original.
            Pacing = original.Pacing;
            PercentageSlow = original.PercentageSlow;
        }
    }
}
