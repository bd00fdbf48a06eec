/*
 * Holds an optional list of DashboardTable entries under Repeats for data-contract serialization,
 * with equality, hashing, text form and copying over that one property.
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
    /// A null Repeats is omitted from serialized output, while an empty list is still written.
    /// </summary>
    [DataContract]
    public record DashboardRepeatedPhrases : IEquatable<DashboardRepeatedPhrases>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardRepeatedPhrases" /> class.
        /// </summary>
        /// <param name="Repeats">Repeats.</param>
        public DashboardRepeatedPhrases(List<DashboardTable> Repeats = null)
        {
            // The list is stored, not copied, and a with-expression copy shares it as well, so
            // changes to it show in every record holding it.
            this.Repeats = Repeats;
        }

        /// <summary>
        /// Gets or Sets Repeats
        /// </summary>
        [DataMember(Name = "Repeats", EmitDefaultValue = false)]
        public List<DashboardTable> Repeats { get; set; }
        /// <inheritdoc />
        protected virtual Type EqualityContract => typeof(DashboardRepeatedPhrases);

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("DashboardRepeatedPhrases");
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
            builder.Append("Repeats = ");
            // Prints the list's type name,
            // System.Collections.Generic.List`1[TelroRia.SDK.Model.DashboardTable], never the
            // tables themselves.
            builder.Append(Repeats);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // With Repeats null the result is the type's hash times -1521134295, since a null
            // property hashes to 0.
            return (EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<List<DashboardTable>>.Default.GetHashCode(Repeats));
        }

        /// <inheritdoc />
        public virtual bool Equals(DashboardRepeatedPhrases other)
        {
            // Repeats is compared by list reference, so two instances are equal only when they
            // hold the same List object or both hold null.
            return (object)this == other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<List<DashboardTable>>.Default.Equals(Repeats, other.Repeats));
        }
        /// <inheritdoc />
        protected DashboardRepeatedPhrases(DashboardRepeatedPhrases original) => Repeats = original.Repeats;
    }
}
