/*
 * Models one pie-chart slice with an optional amount, title and feedback category, serialized
 * through data contracts. The feedback category is a nested enum written as its name string.
 * Equality, hashing, text form and copying all walk Feedback, Amount and Title in that order,
 * which differs from the constructor's parameter order.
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
    /// StringEnumConverter reads and writes FeedbackEnum as its EnumMember strings, so renaming a
    /// member or its Value changes the wire text. Because Feedback is nullable, EmitDefaultValue =
    /// false omits only null, and Positive, whose value is 0, is still written.
    /// </summary>
    [DataContract]
    public record DashboardPieSlice : IEquatable<DashboardPieSlice>
    {
        /// <summary>
        /// Defines Feedback
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum FeedbackEnum
        {
            
            /// <summary>
            /// Enum Positive for value: Positive
            /// </summary>
            [EnumMember(Value = "Positive")]
            Positive = 0,
            
            /// <summary>
            /// Enum Negative for value: Negative
            /// </summary>
            [EnumMember(Value = "Negative")]
            Negative = 1,
            
            /// <summary>
            /// Enum Neutral for value: Neutral
            /// </summary>
            [EnumMember(Value = "Neutral")]
            Neutral = 2,
            
            /// <summary>
            /// Enum None for value: None
            /// </summary>
            [EnumMember(Value = "None")]
            None = 3
        }

        /// <summary>
        /// Gets or Sets Feedback
        /// </summary>
        [DataMember(Name = "Feedback", EmitDefaultValue = false)]
        public FeedbackEnum? Feedback { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardPieSlice" /> class.
        /// </summary>
        /// <param name="Amount">Amount.</param>
        /// <param name="Feedback">Feedback.</param>
        /// <param name="Title">Title.</param>
        public DashboardPieSlice(int? Amount = default, FeedbackEnum? Feedback = default, string Title = null)
        {
            // Passing no arguments leaves all three properties null, so none of them is
            // serialized.
            this.Amount = Amount;
            this.Feedback = Feedback;
            this.Title = Title;
        }

        /// <summary>
        /// Gets or Sets Amount
        /// </summary>
        [DataMember(Name = "Amount", EmitDefaultValue = false)]
        public int? Amount { get; set; }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [DataMember(Name = "Title", EmitDefaultValue = false)]
        public string Title { get; set; }
        /// <inheritdoc />
        protected virtual Type EqualityContract => typeof(DashboardPieSlice);

        /// <inheritdoc />
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("DashboardPieSlice");
            sb.Append(" { ");
            // A slice with Amount 3, Feedback Negative and Title "Tone" prints "DashboardPieSlice
            // { Feedback = Negative, Amount = 3, Title = Tone }", with the enum shown by member
            // name.
            if (PrintMembers(sb))
                sb.Append(' ');
            sb.Append('}');
            return sb.ToString();
        }

        /// <inheritdoc />
        protected virtual bool PrintMembers(StringBuilder builder)
        {
            RuntimeHelpers.EnsureSufficientExecutionStack();
            builder.Append("Feedback = ");
            builder.Append(Feedback);
            builder.Append(", Amount = ");
            builder.Append(Amount);
            builder.Append(", Title = ");
            builder.Append(Title);
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // A null Feedback and Positive both add 0 here, since Positive's underlying value is
            // 0. Such slices share a hash, but Equals still tells them apart.
            return (((EqualityComparer<Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<FeedbackEnum?>.Default.GetHashCode(Feedback)) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(Amount)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(Title));
        }

        /// <inheritdoc />
        public virtual bool Equals(DashboardPieSlice other)
        {
            // A null Feedback never equals Positive, and a null Amount never equals 0.
            return (object)this == other || ((object)other != null && EqualityContract == other.EqualityContract && EqualityComparer<FeedbackEnum?>.Default.Equals(Feedback, other.Feedback) && EqualityComparer<int?>.Default.Equals(Amount, other.Amount) && EqualityComparer<string>.Default.Equals(Title, other.Title));
        }
        /// <inheritdoc />
        protected DashboardPieSlice(DashboardPieSlice original)
        {
            // Title is a string reference, but strings are immutable, so this copy is fully
            // independent of the original.
            Feedback = original.Feedback;
            Amount = original.Amount;
            Title = original.Title;
        }
    }
}
