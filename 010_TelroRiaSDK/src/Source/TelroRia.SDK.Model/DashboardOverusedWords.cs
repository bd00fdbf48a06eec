/*
 * Wraps an optional list of DashboardOverusedWord entries for data-contract serialization, with
 * value-style equality, hashing, text form and copying over that single property.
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
    /// When Overused is null the property is left out of serialized output, but an empty list is
    /// still written.
    /// </summary>
    [DataContract]
    public record DashboardOverusedWords : IEquatable<DashboardOverusedWords>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardOverusedWords" /> class.
        /// </summary>
        /// <param name="Overused">Overused.</param>
        public DashboardOverusedWords(List<DashboardOverusedWord> Overused = null)
        {
            // The list passed in is stored, not copied, and a with-expression copy shares that
            // same instance too, so adding or removing entries through one reference shows in
            // every holder.
            this.Overused = Overused;
        }

        /// <summary>
        /// Gets or Sets Overused
        /// </summary>
        [DataMember(Name = "Overused", EmitDefaultValue = false)]
        public List<DashboardOverusedWord> Overused { get; set; }
        /// <inheritdoc />
        protected virtual Type EqualityContract => typeof(DashboardOverusedWords);

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("DashboardOverusedWords");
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
            builder.Append("Overused = ");
            // List does not override ToString, so this appends the list's type name rather than
            // its entries; a null list appends nothing.
            builder.Append(Overused);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return (EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<List<DashboardOverusedWord>>.Default.GetHashCode(Overused));
        }

        /// <inheritdoc />
        public virtual bool Equals(DashboardOverusedWords other)
        {
            // The list is compared by reference, so two instances holding separate lists with
            // identical entries are not equal, and GetHashCode follows the same rule.
            return (object)this == other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<List<DashboardOverusedWord>>.Default.Equals(Overused, other.Overused));
        }
        /// <inheritdoc />
        protected DashboardOverusedWords(DashboardOverusedWords original) => Overused = original.Overused;
    }
}
