/*
 * Bundles readability results into one object: a Flesch measure, two DashboardTable members named
 * GradeLevel and Other, an info URL string and a DashboardPie paragraph breakdown, all optional
 * and serialized through data contracts. Equality, hashing and text form delegate to each nested
 * object's own Equals, GetHashCode and ToString, so how deeply they compare depends on those
 * types. The copy constructor duplicates only the references.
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
    /// Any member left null is omitted on serialization, so a partly filled instance yields a
    /// shorter payload rather than explicit nulls.
    /// </summary>
    [DataContract]
    public record DashboardReadabilityStats : IEquatable<DashboardReadabilityStats>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardReadabilityStats" /> class.
        /// </summary>
        /// <param name="Flesch">Flesch.</param>
        /// <param name="GradeLevel">GradeLevel.</param>
        /// <param name="InfoUrl">InfoUrl.</param>
        /// <param name="Other">Other.</param>
        /// <param name="ParagraphBreakdown">ParagraphBreakdown.</param>
        public DashboardReadabilityStats(ProgressMeasureDouble Flesch = null, DashboardTable GradeLevel = null, string InfoUrl = null, DashboardTable Other = null, DashboardPie ParagraphBreakdown = null)
        {
            // The objects given are stored without copying, so later changes to a passed-in
            // DashboardPie show through this instance.
            this.Flesch = Flesch;
            this.GradeLevel = GradeLevel;
            this.InfoUrl = InfoUrl;
            this.Other = Other;
            this.ParagraphBreakdown = ParagraphBreakdown;
        }

        /// <summary>
        /// Gets or Sets Flesch
        /// </summary>
        [DataMember(Name = "Flesch", EmitDefaultValue = false)]
        public ProgressMeasureDouble Flesch { get; set; }

        /// <summary>
        /// Gets or Sets GradeLevel
        /// </summary>
        [DataMember(Name = "GradeLevel", EmitDefaultValue = false)]
        public DashboardTable GradeLevel { get; set; }

        /// <summary>
        /// Gets or Sets InfoUrl
        /// </summary>
        [DataMember(Name = "InfoUrl", EmitDefaultValue = false)]
        public string InfoUrl { get; set; }

        /// <summary>
        /// Gets or Sets Other
        /// </summary>
        [DataMember(Name = "Other", EmitDefaultValue = false)]
        public DashboardTable Other { get; set; }

        /// <summary>
        /// Gets or Sets ParagraphBreakdown
        /// </summary>
        [DataMember(Name = "ParagraphBreakdown", EmitDefaultValue = false)]
        public DashboardPie ParagraphBreakdown { get; set; }
        /// <inheritdoc />
        protected virtual Type EqualityContract => typeof(DashboardReadabilityStats);

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("DashboardReadabilityStats");
            sb.Append(" { ");
            // With only InfoUrl set to "x", the result is "DashboardReadabilityStats { Flesch = ,
            // GradeLevel = , InfoUrl = x, Other = , ParagraphBreakdown =  }", with two spaces
            // before the brace.
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <inheritdoc />
        protected virtual bool PrintMembers(StringBuilder builder)
        {
            // Nested records print through their own ToString, so output grows with depth. This
            // call throws InsufficientExecutionStackException rather than letting very deep
            // nesting overflow the stack.
            RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Flesch = ");
            builder.Append(Flesch);
            builder.Append(", GradeLevel = ");
            builder.Append(GradeLevel);
            builder.Append(", InfoUrl = ");
            builder.Append(InfoUrl);
            builder.Append(", Other = ");
            builder.Append(Other);
            builder.Append(", ParagraphBreakdown = ");
            builder.Append(ParagraphBreakdown);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Five terms are folded in declaration order, each one multiplied by -1521134295
            // before the next is added. The DashboardPie term includes that pie's reference-based
            // hash of its Slices list.
            return (((((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<ProgressMeasureDouble>.Default.GetHashCode(Flesch)) * -1521134295 + EqualityComparer<DashboardTable>.Default.GetHashCode(GradeLevel)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(InfoUrl)) * -1521134295 + EqualityComparer<DashboardTable>.Default.GetHashCode(Other)) * -1521134295 + EqualityComparer<DashboardPie>.Default.GetHashCode(ParagraphBreakdown));
        }

        /// <inheritdoc />
        public virtual bool Equals(DashboardReadabilityStats other)
        {
            // ParagraphBreakdown uses DashboardPie value equality, so separate but equal pies
            // match only if they share one Slices list or both have none.
            return (object)this == other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<ProgressMeasureDouble>.Default.Equals(Flesch, other.Flesch) && EqualityComparer<DashboardTable>.Default.Equals(GradeLevel, other.GradeLevel) && EqualityComparer<string>.Default.Equals(InfoUrl, other.InfoUrl) && EqualityComparer<DashboardTable>.Default.Equals(Other, other.Other) && EqualityComparer<DashboardPie>.Default.Equals(ParagraphBreakdown, other.ParagraphBreakdown));
        }
        /// <inheritdoc />
        protected DashboardReadabilityStats(DashboardReadabilityStats original)
        {
            // A with-expression yields a copy that shares Flesch, GradeLevel, Other and
            // ParagraphBreakdown with the original; replacing those objects rather than mutating
            // them keeps the two apart.
            Flesch = original.Flesch;
            GradeLevel = original.GradeLevel;
            InfoUrl = original.InfoUrl;
            Other = original.Other;
            ParagraphBreakdown = original.ParagraphBreakdown;
        }
    }
}
