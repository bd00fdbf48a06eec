/*
 * Holds one overused-word entry: a name, a count and a target reduction, all optional, for
 * exchange through data-contract serialization. The record supplies its own value equality,
 * hashing, text form and copy constructor. Each of these walks Count, Name and TargetReduction in
 * the same order, so a property added later must be added to all four to keep equality and hashing
 * consistent.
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
    /// Only members tagged DataMember are serialized, and EmitDefaultValue = false drops a property
    /// whose value is null. A Count or TargetReduction of 0 is still written, because the default
    /// of int? is null, not 0.
    /// </summary>
    [DataContract]
    public record DashboardOverusedWord : IEquatable<DashboardOverusedWord>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardOverusedWord" /> class.
        /// </summary>
        /// <param name="Count">Count.</param>
        /// <param name="Name">Name.</param>
        /// <param name="TargetReduction">TargetReduction.</param>
        public DashboardOverusedWord(int? Count = default, string Name = null, int? TargetReduction = default)
        {
            this.Count = Count;
            this.Name = Name;
            this.TargetReduction = TargetReduction;
        }

        /// <summary>
        /// Gets or Sets Count
        /// </summary>
        [DataMember(Name = "Count", EmitDefaultValue = false)]
        public int? Count { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name = "Name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets TargetReduction
        /// </summary>
        [DataMember(Name = "TargetReduction", EmitDefaultValue = false)]
        public int? TargetReduction { get; set; }
        /// <inheritdoc />
        protected virtual Type EqualityContract => typeof(DashboardOverusedWord);

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("DashboardOverusedWord");
            sb.Append(" { ");
            // PrintMembers returns true, so a space goes before the closing brace. With Count 5,
            // Name null and TargetReduction 2 the result is "DashboardOverusedWord { Count = 5,
            // Name = , TargetReduction = 2 }", because a null value appends nothing.
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <inheritdoc />
        protected virtual bool PrintMembers(StringBuilder builder)
        {
            RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Count = ");
            builder.Append(Count);
            builder.Append(", Name = ");
            builder.Append(Name);
            builder.Append(", TargetReduction = ");
            builder.Append(TargetReduction);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Each step multiplies the running value by -1521134295 and adds the next property's
            // hash, with a null property adding 0; the products can exceed int range and wrap.
            return ((((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(Count)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Name)) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(TargetReduction)));
        }

        /// <inheritdoc />
        public virtual bool Equals(DashboardOverusedWord other)
        {
            // Comparing EqualityContract keeps an instance of a derived record from equaling a
            // base instance that has the same values.
            return (object)this == other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<int?>.Default.Equals(Count, other.Count) && EqualityComparer<string>.Default.Equals(Name, other.Name) && EqualityComparer<int?>.Default.Equals(TargetReduction, other.TargetReduction));
        }
        /// <inheritdoc />
        protected DashboardOverusedWord(DashboardOverusedWord original)
        {
            Count = original.Count;
            Name = original.Name;
            TargetReduction = original.TargetReduction;
        }
    }
}
