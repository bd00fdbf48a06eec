/*
 * Describes a titled pie chart as an optional list of DashboardPieSlice items plus a title, for
 * data-contract serialization, with equality, hashing, text form and copying over both properties.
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
    /// DashboardReadabilityStats nests this record as ParagraphBreakdown, so that record's equality
    /// and hash depend on the members here.
    /// </summary>
    [DataContract]
    public record DashboardPie : IEquatable<DashboardPie>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardPie" /> class.
        /// </summary>
        /// <param name="Slices">Slices.</param>
        /// <param name="Title">Title.</param>
        public DashboardPie(List<DashboardPieSlice> Slices = null, string Title = null)
        {
            this.Slices = Slices;
            this.Title = Title;
        }

        /// <summary>
        /// Gets or Sets Slices
        /// </summary>
        [DataMember(Name = "Slices", EmitDefaultValue = false)]
        public List<DashboardPieSlice> Slices { get; set; }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [DataMember(Name = "Title", EmitDefaultValue = false)]
        public string Title { get; set; }
        /// <inheritdoc />
        protected virtual Type EqualityContract => typeof(DashboardPie);

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("DashboardPie");
            sb.Append(" { ");
            // A pie titled "Tone" prints as "DashboardPie { Slices =
            // System.Collections.Generic.List`1[TelroRia.SDK.Model.DashboardPieSlice], Title =
            // Tone }".
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <inheritdoc />
        protected virtual bool PrintMembers(StringBuilder builder)
        {
            RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Slices = ");
            builder.Append(Slices);
            builder.Append(", Title = ");
            builder.Append(Title);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Title hashes through the default string comparer, which is ordinal and
            // case-sensitive.
            return ((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<List<DashboardPieSlice>>.Default.GetHashCode(Slices)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Title));
        }

        /// <inheritdoc />
        public virtual bool Equals(DashboardPie other)
        {
            // Slices compares by reference, so two pies whose equal slices sit in different List
            // instances are unequal. Title compares ordinally, so case matters.
            return (object)this == other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<List<DashboardPieSlice>>.Default.Equals(Slices, other.Slices) && EqualityComparer<string>.Default.Equals(Title, other.Title));
        }
        /// <inheritdoc />
        protected DashboardPie(DashboardPie original)
        {
            // The copy shares the same Slices list as the original.
            Slices = original.Slices;
            Title = original.Title;
        }
    }
}
