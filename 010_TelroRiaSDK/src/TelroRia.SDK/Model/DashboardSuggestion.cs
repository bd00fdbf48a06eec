/*
 * Holds one count and two text values, documented as original and recommended readability, as a
 * DataContract record with value equality and a readable ToString. The constructor only assigns,
 * so any mix of nulls is accepted. Null members are omitted when serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace TelroRia.SDK.Model
{
	/// <summary>
	/// Readability Suggestion
	/// </summary>
	[DataContract]
	public record DashboardSuggestion
	{
		
		/// <summary>
		/// Nullable so that an absent count can be told apart from zero. A count of 0 is still
		/// serialized, because only null is the default here.
		/// </summary>
		private int? _count;

		/// <summary>
		/// Gets or Sets Count
		/// </summary>
		[DataMember(Name="Count", EmitDefaultValue=false)]
		public int? Count
		{
			get => _count;
			set => _count = value;
		}

		private string _from;

		/// <summary>
		/// Original Readability
		/// </summary>
		/// <value>Original Readability</value>
		[DataMember(Name="From", EmitDefaultValue=false)]
		public string From
		{
			get => _from;
			set => _from = value;
		}

		private string _to;

		/// <summary>
		/// Recommended Readability
		/// </summary>
		/// <value>Recommended Readability</value>
		[DataMember(Name="To", EmitDefaultValue=false)]
		public string To
		{
			get => _to;
			set => _to = value;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DashboardSuggestion" /> record.
		/// </summary>
		/// <param name="Count">Count.</param>
		/// <param name="From">Original Readability.</param>
		/// <param name="To">Recommended Readability.</param>
		public DashboardSuggestion(int? Count = null, string From = null, string To = null)
		{
			this.Count = Count;
			this.From = From;
			this.To = To;
		}

		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("DashboardSuggestion");
			sb.Append(" { ");
			if (PrintMembers(sb))
				sb.Append(' ');
			sb.Append('}');
			return sb.ToString();
		}

		protected virtual bool PrintMembers(StringBuilder builder)
		{
			System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
			builder.Append("Count = ");
			// Prints the number, or no text when Count is null. For example, Count 3, From "a" and
			// To "b" give "DashboardSuggestion { Count = 3, From = a, To = b }".
			builder.Append( Count.ToString());
			builder.Append(", From = ");
			builder.Append(From);
			builder.Append(", To = ");
			builder.Append(To);
			return true;
		}

		public override int GetHashCode()
		{
			return ((EqualityComparer<System.Type>.Default.GetHashCode(EqualityContract) * -1521134295 + EqualityComparer<int?>.Default.GetHashCode(Count)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(From)) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(To);
		}

		public virtual bool Equals(DashboardSuggestion other)
		{
			// Strings compare ordinally and case-sensitively, so From values of "Easy" and "easy"
			// make two suggestions unequal.
			return ReferenceEquals(this, other) || other is not null && EqualityContract == other.EqualityContract && EqualityComparer<int?>.Default.Equals(Count, other.Count) && EqualityComparer<string>.Default.Equals(From, other.From) && EqualityComparer<string>.Default.Equals(To, other.To);
		}

		/// <summary>
		/// A with-expression such as s with { To = "x" } runs this constructor to copy Count, From
		/// and To, and then sets To.
		/// </summary>
		protected DashboardSuggestion(DashboardSuggestion original)
		{
			this.Count = original.Count;
			this.From = original.From;
			this.To = original.To;
		}
	}

}
